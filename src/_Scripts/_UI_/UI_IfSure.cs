/*
 * Runs a confirm dialog. Open plays the attached UI_MotorCurve, both buttons call Close to rewind
 * it, and the curve's RewindOver event then destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class UI_IfSure : MonoBehaviour
{
    public Text Info;
    public Button Enter;
    public Button Cancel;

    private UI_MotorCurve motorCurve;
    public void Awake()
    {
        motorCurve = GetComponent(typeof(UI_MotorCurve)) as UI_MotorCurve;
        motorCurve.RewindOver.AddListener(CloseThis);
        Enter.onClick.AddListener(Close);
        Cancel.onClick.AddListener(Close);
        // Zero scale keeps the dialog hidden until Open plays the curve.
        transform.localScale = Vector3.zero;
    }

    [ContextMenu("Open")]
    public void Open()
    {
        motorCurve.Play();
    }
    public void Close()
    {
        motorCurve.Rewind();
    }

    public void SetInfo(string t)
    {
        Info.text = t;
    }

    public void CloseThis()
    {
        Destroy(gameObject);
    }
}
