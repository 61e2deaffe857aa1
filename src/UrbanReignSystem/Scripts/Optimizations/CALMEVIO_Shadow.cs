/*
 * Shows what ShadowCamera renders, as a texture on this object's material, and moves the object to
 * follow a target across the ground. Start aims the camera and sizes ShadowPlane from Angle,
 * Height and the camera's orthographic size. It then creates a 256 by 256 render texture and a
 * Transparent/Diffuse material when none is assigned. LateUpdate moves the object to the target's
 * x and z each frame.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/CALMEVIO_Shadow")]
public class CALMEVIO_Shadow : MonoBehaviour
{
	[Header("利用摄像机的Size来控制面积的大小")]
	public Transform Target;
	public Color ShadowColor = Color.gray;
	public Material ShadowMaterial;
	public RenderTexture ShadowRenderTexture;
	public Camera ShadowCamera;
	public Transform ShadowPlane;
	public float Angle = 60;
	public float Height = 10;

	float times;
	Vector3 cameraPos;



	public virtual void Start ()
	{
		ShadowCameraSet ();
		ShadowPlaneSet ();

		//如果物件上没有RT则自定制贴图
		if (!ShadowRenderTexture) {
			ShadowRenderTexture = new RenderTexture (256, 256, 0);
			ShadowCamera.targetTexture = ShadowRenderTexture;
		}

		//如果自己没有材质,则自己生成材质给自己，并贴上木有贴图的RT
		if (!ShadowMaterial) {
			Shader shader = Shader.Find ("Transparent/Diffuse");
			ShadowMaterial = new Material (shader);
			ShadowMaterial.color = ShadowColor;
			ShadowMaterial.mainTexture = ShadowRenderTexture;
			renderer.material = ShadowMaterial;
		}
	}

	public virtual void LateUpdate ()
	{
		if (Target) {
			// Keeps its own height and takes only the target's x and z.
			transform.position = new Vector3 (
				Target.position.x,
				transform.position.y,
				Target.position.z);
		}
		ShadowMaterial.SetTexture ("_MainTex", ShadowRenderTexture);
	}

	public virtual void ShadowCameraSet ()
	{
		//摄像机角度设置
		if (ShadowPlane && ShadowCamera) {
			// Quaternion.Euler reads the plane's up vector scaled by 90 - Angle as Euler angles; a
			// rotation keeps length, so the camera always sits Height units from the plane's
			// position (10 by default).
			cameraPos = ShadowPlane.transform.position + Quaternion.Euler (ShadowPlane.transform.up * (90 - Angle)) * (Vector3.up * Height);
			ShadowCamera.transform.position = cameraPos;
			ShadowCamera.transform.LookAt (ShadowPlane, ShadowPlane.transform.up);
		}
	}

	public virtual void ShadowPlaneSet ()
	{
		//摄像机角度对阴影范围的影响
		if (ShadowPlane && ShadowCamera) {
			// With Angle 60 the cosine of 30 degrees is about 0.866, so an orthographic size of 5
			// gives a plane 10 / 0.866, about 11.55, wide and 10 tall; Angle 90 gives a square,
			// and an Angle near 0 drives the cosine to zero and the width toward infinity.
			times = Mathf.Cos (Mathf.Deg2Rad * (90 - Angle));
			Vector3 scale = ShadowPlane.localScale;
			scale.x = ShadowCamera.orthographicSize * 2 / times;
			scale.y = ShadowCamera.orthographicSize * 2;
			ShadowPlane.localScale = scale;
		}
	}

	public virtual void OnDrawGizmosSelected ()
	{
		// Recomputing here makes the camera placement and plane scale follow Inspector edits while
		// the object is selected in the editor.
		ShadowCameraSet ();
		ShadowPlaneSet ();
		if (ShadowPlane && ShadowCamera) {
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine (ShadowPlane.position, ShadowPlane.position + ShadowPlane.up * ShadowCamera.orthographicSize);
			Gizmos.DrawLine (ShadowPlane.position, ShadowPlane.position - ShadowPlane.up * ShadowCamera.orthographicSize);
			Gizmos.DrawLine (ShadowPlane.position, ShadowPlane.position - ShadowPlane.right * ShadowPlane.localScale.x * 0.5f);
			Gizmos.DrawLine (ShadowPlane.position, ShadowPlane.position + ShadowPlane.right * ShadowPlane.localScale.x * 0.5f);
			Gizmos.DrawLine (ShadowPlane.position, cameraPos);
		}
	}

}
