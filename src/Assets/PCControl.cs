/*
 * Reads the keyboard each frame and passes movement, lock, sprint, attack, interact, defense and
 * special inputs to the assigned Controller, doing nothing while it is unset. With AutoAttack on,
 * the four arrow attacks are replaced by a single auto-attack call that also uses the EasyAttack
 * result.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PCControl : MonoBehaviour
{
    public Controller controller;
    public bool AutoAttack = false;
    public EasyAttack easyAttack;
    Vector2 axle;
    /// <summary>
    /// Kept across frames: E toggles it, and the current value is sent every frame.
    /// </summary>
    bool lockState;

    public virtual void Reset()
    {
        transform.name = "PC Control";
    }

    public virtual void Update()
    {
        if (controller)
        {
            // Cleared each frame; opposite keys resolve to the later check, so S beats W and D
            // beats A.
            axle = Vector2.zero;
            if (Input.GetKey(KeyCode.W)) axle.y = 1;
            if (Input.GetKey(KeyCode.S)) axle.y = -1;
            if (Input.GetKey(KeyCode.A)) axle.x = -1;
            if (Input.GetKey(KeyCode.D)) axle.x = 1;
            controller.Input_Move(axle.y, axle.x);

            if (Input.GetKeyDown(KeyCode.E)) lockState = !lockState;
            controller.Input_Lock(lockState);
            controller.Input_Sprint(Input.GetKey(KeyCode.LeftShift));

            if (!AutoAttack)
            {
                controller.Input_NormalAttack(Input.GetKeyDown(KeyCode.RightArrow));
                controller.Input_AddAttack(Input.GetKeyDown(KeyCode.LeftArrow));
                controller.Input_UpAttack(Input.GetKeyDown(KeyCode.UpArrow));
                controller.Input_DownAttack(Input.GetKeyDown(KeyCode.DownArrow));
            }

            // Sent whatever AutoAttack is set to, so one right-arrow press reaches several attack
            // inputs.
            controller.Input_SprintAttack(Input.GetKeyDown(KeyCode.RightArrow));
            controller.Input_UpWallAttack(Input.GetKeyDown(KeyCode.RightArrow));

            controller.Input_Interact(Input.GetKeyDown(KeyCode.P));
            controller.Input_Defense(Input.GetKeyDown(KeyCode.Q));

            controller.Input_Special(Input.GetKeyDown(KeyCode.I));
            controller.Input_SpecialAdd(Input.GetKeyDown(KeyCode.O));

            // Without an EasyAttack, auto mode sends no normal, add, up or down attack input.
            if (AutoAttack && easyAttack)
                controller.Input_AutoAttack(Input.GetKeyDown(KeyCode.RightArrow), easyAttack.AutoAttack());
        }
    }
}
