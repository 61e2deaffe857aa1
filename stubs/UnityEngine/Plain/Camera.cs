// Stand-in for Unity's Camera: a plain perspective camera (its transform, fieldOfView, screen or target size) that maps screen points to world points and back; nothing is rendered.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_FieldOfView = 60f;
        float m_OrthographicSize = 5f;
        float[] m_LayerCullDistances = new float[32];
        RenderTexture m_TargetTexture;

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        /// <summary>
        /// Stored only: neither mapping below uses it, so both are always perspective, unlike
        /// Unity's orthographic cameras.
        /// </summary>
        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // Unity hands out and takes a copy of the 32 distances.
        public float[] layerCullDistances
        {
            get { return (float[])m_LayerCullDistances.Clone(); }
            set
            {
                if (value == null || value.Length != 32)
                {
                    Debug.LogError("Array needs to contain exactly 32 floats for layerCullDistances.");
                    return;
                }
                m_LayerCullDistances = (float[])value.Clone();
            }
        }

        public RenderTexture targetTexture
        {
            get { return m_TargetTexture; }
            set { m_TargetTexture = value; }
        }

        // The camera renders to its target texture if it has one, else to the screen.
        float PixelWidth { get { return !ReferenceEquals(m_TargetTexture, null) ? m_TargetTexture.width : Screen.width; } }
        float PixelHeight { get { return !ReferenceEquals(m_TargetTexture, null) ? m_TargetTexture.height : Screen.height; } }

        float TanHalfFov { get { return (float)Math.Tan(m_FieldOfView * 0.5 * Math.PI / 180.0); } }

        // position.z is the distance in front of the camera, along its forward axis.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = PixelWidth, h = PixelHeight;
            float halfHeight = position.z * TanHalfFov;
            float halfWidth = h > 0f ? halfHeight * w / h : 0f;
            float nx = w > 0f ? position.x / w * 2f - 1f : 0f;
            float ny = h > 0f ? position.y / h * 2f - 1f : 0f;
            var local = new Vector3(nx * halfWidth, ny * halfHeight, position.z);
            var t = transform;
            return t.position + t.rotation * local;
        }

        // The result's z is the world point's distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float w = PixelWidth, h = PixelHeight;
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = local.z * TanHalfFov;
            float halfWidth = h > 0f ? halfHeight * w / h : 0f;
            float nx = local.x / halfWidth;
            float ny = local.y / halfHeight;
            return new Vector3((nx + 1f) * 0.5f * w, (ny + 1f) * 0.5f * h, local.z);
        }
    }
}
