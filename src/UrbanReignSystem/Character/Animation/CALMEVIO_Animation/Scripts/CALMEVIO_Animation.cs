/*
 * Drives a character's root motion from curves sampled on CALMEVIO_Anim components and blends the
 * main bone's rotation when one clip takes over from another. Start gathers the clips and samples
 * their first pose. Each frame, update moves the body by the change in each playing clip's
 * position curves. lateUpdate first runs AnimChange, which detects clip switches and advances the
 * blend weight, then AnimMoveLateUpdate turns the body, pins and rotates the main bone, and
 * records RootPos and ShowPos. Interactive lets two instances steer each other through RootRot,
 * ShowPos, RootPos and WoldPos.
 */
using UnityEngine;
using System;

/*
 *  Animation管理器
 */
[System.Serializable, AddComponentMenu("UrbanReignSystem/Character/Animations/Animation"), RequireComponent(typeof(Animation))]
public class CALMEVIO_Animation : MonoBehaviour
{
    /// <summary>
    /// Rebuilt in Start from child CALMEVIO_Anim components. Only those whose Anim.MainBip test
    /// passes are kept, so values set in the inspector are replaced.
    /// </summary>
    public CALMEVIO_Anim[] CALMEVIO_Anims;
    Transform Self;
    CharacterController Character;
    public Transform MainBip;
    Animation _animation;
    /// <summary>
    /// Set to 0 or 1 in AnimMoveLateUpdate. It switches the vertical part of root motion off or on
    /// for the next update.
    /// </summary>
    float Bip_Y;
    [HideInInspector]
    public Vector3 WoldPos; //世界坐标的位置
    /// <summary>
    /// Scales the WoldPos correction in AnimMoveUpdate. A value of 10 at a deltaTime of 0.02
    /// applies 20% of the gap each frame.
    /// </summary>
    public float Smooth = 10;
    /// <summary>
    /// When true, the Y of ShowPos and RootPos is zeroed at the end of every AnimMoveLateUpdate.
    /// </summary>
    public bool KeepY = true;
    /// <summary>
    /// RootPos is the world point where the clip's origin lies. ShowPos is RootPos moved by FacePos
    /// along the clip's direction. Both are read by Interactive and drawn by OnDrawGizmos.
    /// </summary>
    Vector3 RootPos, ShowPos;
    Quaternion RootRot;
    /// <summary>
    /// PlayingAnim is the clip being switched to. OveringAnim is the clip being blended away from,
    /// and it stays null when no blend is running.
    /// </summary>
    CALMEVIO_Anim PlayingAnim, OveringAnim;
    bool Blending;//中间变量，控制混合过程
    float Blend_Time;//混合中间变量，用于计算混合时间
    float Blendtime;//混合自己独立计时器
    float BlendTime;//0-1的比例中间变量，用于Lerp插值
    /// <summary>
    /// Picks the branch in AnimMoveLateUpdate's switch. CanTRot and CanTRot_To_CanTRot have no
    /// case, so in those states MainBip.rotation is not written there.
    /// </summary>
    BlendStates BlendState;
    /// <summary>
    /// A snapshot of the outgoing clip's _Blend_Bip, taken at the moment of a switch. It is the
    /// start point of the CanRot_To_CanRot lerp.
    /// </summary>
    Quaternion Blend_Bip;


    /// <summary>
    /// Unity calls Reset in the editor. It looks up the bone named "Bip001" under the root
    /// transform.
    /// </summary>
    public virtual void Reset()
    {
        MainBip = CALMEVIO_Character.GetBones(transform.root, "Bip001");
    }

    public virtual void Start()
    {

        // `animation` is the legacy Component shortcut. It is cached here together with the
        // transform and the optional CharacterController.
        _animation = animation;
        Self = transform;
        Character = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
        Component[] tempAnims = gameObject.GetComponentsInChildren(typeof(CALMEVIO_Anim));
        CALMEVIO_Anim[] tempAnim = new CALMEVIO_Anim[tempAnims.Length];
        int bipAnimCount = 0;
        CALMEVIO_Anim[] bipAnims = new CALMEVIO_Anim[tempAnims.Length];
        // Filters the children into bipAnims in one pass. The second loop copies exactly
        // bipAnimCount entries, so the array has no null slots.
        for (int i = 0; i < tempAnim.Length; i++)
        {
            tempAnim[i] = tempAnims[i] as CALMEVIO_Anim;
            if (tempAnim[i].Anim.MainBip)
            {
                bipAnims[bipAnimCount] = tempAnim[i];
                bipAnimCount++;
            }
        }

        CALMEVIO_Anims = new CALMEVIO_Anim[bipAnimCount];
        for (int i = 0; i < CALMEVIO_Anims.Length; i++)
        {
            CALMEVIO_Anims[i] = bipAnims[i];
            // Sampling the start pose here gives _newPos, Temp_Dir and Dot_Y before the first
            // update runs.
            AnimMoveStart(CALMEVIO_Anims[i].Anim);
        }





        RootPos = transform.position;
    }

    /// <summary>
    /// Unity does not call these lower-case names by itself, so whatever drives this component has
    /// to call them each frame.
    /// </summary>
    public virtual void update()
    {
        for (int i = 0; i < CALMEVIO_Anims.Length; i++)
            AnimMoveUpdate(CALMEVIO_Anims[i].Anim, Character);
    }
    public virtual void lateUpdate()
    {
        AnimChange(CALMEVIO_Anims);
        for (int i = 0; i < CALMEVIO_Anims.Length; i++)
            AnimMoveLateUpdate(CALMEVIO_Anims[i].Anim);
    }
    /// <summary>
    ///  在Update开始前加载，获取动画的坐标和方向
    /// </summary>
    public virtual void AnimMoveStart(CALMEVIOAnim Anim)
    {
        // Multiplying by 0 or 1 masks out axes that are not enabled. For example, with only Z_POS
        // on, the baseline is (0, 0, PosZ(time)).
        Anim.AnimCurveDate.XAxle_Temp = Anim.AnimCurveDate.PosX.Evaluate(Anim.time) * (Anim.X_POS ? 1 : 0);
        Anim.AnimCurveDate.YAxle_Temp = Anim.AnimCurveDate.PosY.Evaluate(Anim.time) * (Anim.Y_POS ? 1 : 0);
        Anim.AnimCurveDate.ZAxle_Temp = Anim.AnimCurveDate.PosZ.Evaluate(Anim.time) * (Anim.Z_POS ? 1 : 0);
        if (Anim.X_POS || Anim.Y_POS || Anim.Z_POS)
        {
            // _newPos is the baseline that later copies into newPos_E and newPos_S whenever the
            // clip is not playing or is reset. Because of that, the first playing frame moves only
            // by the curve's change from this pose.
            Anim.AnimCurveDate._newPos = new Vector3(Anim.AnimCurveDate.XAxle_Temp, Anim.AnimCurveDate.YAxle_Temp, Anim.AnimCurveDate.ZAxle_Temp);
            Anim.AnimCurveDate.newPos = Vector3.zero;
        }

        if (Anim.R_Rot)
        {
            // This expresses the forward axis in local space. Origin_Dir then turns it by the
            // inverse of q1_Temp and places it at the body, and dir looks from the body toward it.
            Anim.AnimCurveDate.Temp_Dir = Quaternion.Inverse(Self.rotation) * Self.forward;
            Anim.AnimCurveDate.Origin_Dir = Self.position + Quaternion.Inverse(Anim.AnimCurveDate.q1_Temp) * Self.rotation * Anim.AnimCurveDate.Temp_Dir;
            Anim.AnimCurveDate.dir = Quaternion.LookRotation(Anim.AnimCurveDate.Origin_Dir - Self.position);
        }
        // Dot_Y is the height of the Y curve at time 0. It is the threshold for Bip_Y and is
        // subtracted from the root offset.
        if (Anim.Y_POS) Anim.AnimCurveDate.Dot_Y = Anim.AnimCurveDate.PosY.Evaluate(0);


    }
    /// <summary>
    /// Update刷新
    /// 根据动画的坐标和方向，转换到自身一系列操作
    /// </summary>
    public virtual void AnimMoveUpdate(CALMEVIOAnim Anim, CharacterController character)
    {

        if (Anim.playing > 0)
        {

            // Without rotation curves, motion simply follows the body's current facing.
            if (!Anim.R_Rot)
                Anim.AnimCurveDate.dir = Self.rotation;

            Anim.AnimCurveDate.XAxle_Temp = Anim.AnimCurveDate.PosX.Evaluate(Anim.time) * (Anim.X_POS ? 1 : 0);
            Anim.AnimCurveDate.YAxle_Temp = Anim.AnimCurveDate.PosY.Evaluate(Anim.time) * (Anim.Y_POS ? 1 : 0);
            Anim.AnimCurveDate.ZAxle_Temp = Anim.AnimCurveDate.PosZ.Evaluate(Anim.time) * (Anim.Z_POS ? 1 : 0);

            if (Anim.X_POS || Anim.Y_POS || Anim.Z_POS)
            {
                Anim.AnimCurveDate.newPos_S = new Vector3(Anim.AnimCurveDate.XAxle_Temp, Anim.AnimCurveDate.YAxle_Temp, Anim.AnimCurveDate.ZAxle_Temp);
                // The step is this frame's sample minus last frame's sample (newPos_E). For
                // example, a PosZ of 1.0 last frame and 1.2 now gives a 0.2 forward step, which
                // dir then turns into world space.
                Anim.AnimCurveDate.newPos = Anim.AnimCurveDate.newPos_S - Anim.AnimCurveDate.newPos_E;
                //动画带有偏移帧数不重合修复
                Anim.AnimCurveDate.newPos = new Vector3(Anim.AnimCurveDate.newPos.x, Anim.AnimCurveDate.newPos.y * Bip_Y, Anim.AnimCurveDate.newPos.z);

                // A CharacterController moves with collision. Without one, the transform is
                // translated directly in world space.
                if (character)
                    character.Move(Anim.AnimCurveDate.dir * Anim.AnimCurveDate.newPos + WoldPos * Time.deltaTime * Smooth);
                else
                    Self.Translate(Anim.AnimCurveDate.dir * Anim.AnimCurveDate.newPos + WoldPos * Time.deltaTime * Smooth, Space.World);
                Anim.AnimCurveDate.newPos_E = new Vector3(Anim.AnimCurveDate.XAxle_Temp, Anim.AnimCurveDate.YAxle_Temp, Anim.AnimCurveDate.ZAxle_Temp);
            }
            // The correction is cleared after each playing frame, so Interactive must set WoldPos
            // again every frame to keep pulling.
            WoldPos = Vector3.zero;

            if (Anim.R_Rot)
            {
                Anim.AnimCurveDate.q1 = new Quaternion(Anim.AnimCurveDate.RotX.Evaluate(Anim.time),
                                                       Anim.AnimCurveDate.RotY.Evaluate(Anim.time),
                                                       Anim.AnimCurveDate.RotZ.Evaluate(Anim.time),
                                                       Anim.AnimCurveDate.RotW.Evaluate(Anim.time));
                // A point one unit along the curve rotation's negative right axis from the bone.
                // It is flattened to the body's height, so q1_Temp is a yaw-only look direction.
                Anim.AnimCurveDate.BipNormal = MainBip.position - Anim.AnimCurveDate.q1 * Vector3.right;
                Anim.AnimCurveDate._BipNormal = new Vector3(Anim.AnimCurveDate.BipNormal.x, Self.position.y, Anim.AnimCurveDate.BipNormal.z);
                Anim.AnimCurveDate.q1_Temp = Quaternion.LookRotation(Anim.AnimCurveDate._BipNormal - Self.position);
                Anim.AnimCurveDate.e1 = Anim.AnimCurveDate.q1_Temp.eulerAngles;
                //得到要转换到Root的欧拉角
                Anim.AnimCurveDate.Blend_Root = Anim.AnimCurveDate.e1 - Anim.AnimCurveDate.e2;
                Anim.AnimCurveDate.q2_Temp = Quaternion.LookRotation(Anim.AnimCurveDate._BipNormal - Self.position);
                Anim.AnimCurveDate.e2 = Anim.AnimCurveDate.q2_Temp.eulerAngles;
                //把上一次的数据折算成中间变量q2，下次计算用


            }
        }
    }
    /// <summary>
    /// 计算动画和模型相差角度
    /// 最后刷新，模型各moudle的渲染和最后目标坐标的计算
    /// </summary>
    public virtual void AnimMoveLateUpdate(CALMEVIOAnim Anim)
    {
        if (Anim.playing > 0)
        {
            if (Anim.R_Rot)
            {
                //根据Root转换的欧拉角度修整RootRot
                Self.Rotate(Anim.AnimCurveDate.Blend_Root, Space.World);
                Anim.AnimCurveDate.Origin_Dir = Self.position + Quaternion.Inverse(Anim.AnimCurveDate.q1_Temp) * Self.rotation * Anim.AnimCurveDate.Temp_Dir;
                Debug.DrawLine(Anim.AnimCurveDate.Origin_Dir, Self.position, Color.white);
                Anim.AnimCurveDate.dir = Quaternion.LookRotation(Anim.AnimCurveDate.Origin_Dir - Self.position);
            }

            // Once the bone's local height drops to the start height Dot_Y or lower, vertical root
            // motion is switched off.
            if (Anim.Y_POS) Bip_Y = MainBip.localPosition.y <= Anim.AnimCurveDate.Dot_Y ? 0 : 1;//动画曲线判断，小于一定的阈值之后不再生效

            if (Anim.X_POS || Anim.Y_POS || Anim.Z_POS)
                MainBip.position = new Vector3(Self.position.x, Anim.Y_POS && Bip_Y == 1 ? Self.position.y + Anim.AnimCurveDate.Dot_Y : MainBip.position.y, Self.position.z);

            // -1 means no lock. Otherwise, the bone's local Y is eased toward the Y sample minus
            // LockY using the shared blend weight.
            if (Anim.LockY != -1)
            {
                float LockYToLerp = Mathf.Lerp(MainBip.localPosition.y, Anim.AnimCurveDate.YAxle_Temp - Anim.LockY, BlendTime);
                MainBip.localPosition = new Vector3(MainBip.localPosition.x, LockYToLerp, MainBip.localPosition.z);
            }

            Anim.AnimCurveDate.q2 = new Quaternion(Anim.AnimCurveDate.RotX.Evaluate(Anim.time),
                                                   Anim.AnimCurveDate.RotY.Evaluate(Anim.time),
                                                   Anim.AnimCurveDate.RotZ.Evaluate(Anim.time),
                                                   Anim.AnimCurveDate.RotW.Evaluate(Anim.time));
            // The clip's bone rotation is turned into the body's frame. This is the target used,
            // or lerped toward, in every blend state.
            Anim.AnimCurveDate._Blend_Bip = Anim.AnimCurveDate.dir * Anim.AnimCurveDate.q2;
            switch (BlendState)
            {
                case BlendStates.CanTRot_To_CanRot:
                    // While a blend runs, the bone moves from its current rotation toward the new
                    // clip's target by BlendTime. Without a blend, it snaps to this clip's target.
                    if (Blending)
                        Anim.AnimCurveDate.Blend_Bip = Quaternion.Lerp(MainBip.rotation, PlayingAnim.Anim.AnimCurveDate._Blend_Bip, BlendTime);
                    else
                        Anim.AnimCurveDate.Blend_Bip = Anim.AnimCurveDate._Blend_Bip;
                    MainBip.rotation = Anim.AnimCurveDate.Blend_Bip;
                    break;
                case BlendStates.CanRot_To_CanTRot:

                    // Lerps from the outgoing clip's target toward the bone's current rotation.
                    // The OveringAnim check covers the frame after it has been cleared.
                    if (Blending && OveringAnim)
                        Anim.AnimCurveDate.Blend_Bip = Quaternion.Lerp(OveringAnim.Anim.AnimCurveDate._Blend_Bip, MainBip.rotation, BlendTime);
                    else
                        Anim.AnimCurveDate.Blend_Bip = Anim.AnimCurveDate._Blend_Bip;
                    MainBip.rotation = Anim.AnimCurveDate.Blend_Bip;
                    break;
                case BlendStates.CanRot_To_CanRot:
                    // This case starts from the snapshot taken at the switch rather than the live
                    // bone rotation.
                    if (Blending)
                        Anim.AnimCurveDate.Blend_Bip = Quaternion.Lerp(Blend_Bip, PlayingAnim.Anim.AnimCurveDate._Blend_Bip, BlendTime);
                    else
                        Anim.AnimCurveDate.Blend_Bip = Anim.AnimCurveDate._Blend_Bip;
                    MainBip.rotation = Anim.AnimCurveDate.Blend_Bip;
                    break;
                case BlendStates.CanRot:
                    // During a blend this state keeps the stored Blend_Bip instead of taking a new
                    // target.
                    if (!Blending)
                        Anim.AnimCurveDate.Blend_Bip = Anim.AnimCurveDate._Blend_Bip;
                    MainBip.rotation = Anim.AnimCurveDate.Blend_Bip;
                    break;
            }


            // Subtracts the current rotated curve offset from the body. The Y part excludes Dot_Y
            // and is gated by Bip_Y. The result is the world position of the clip's origin.
            RootPos = Self.position - Anim.AnimCurveDate.dir * new Vector3(Anim.AnimCurveDate.XAxle_Temp, (Anim.AnimCurveDate.YAxle_Temp - Anim.AnimCurveDate.Dot_Y * (Anim.Y_POS ? 1 : 0)) * Bip_Y, Anim.AnimCurveDate.ZAxle_Temp);
            Anim.AnimCurveDate.ShowPos = Anim.AnimCurveDate.dir * Anim.FacePos + RootPos;
            ShowPos = Anim.AnimCurveDate.ShowPos;
            // The check avoids calling LookRotation with a zero vector when FacePos is zero.
            if (ShowPos != RootPos) RootRot = Quaternion.LookRotation(ShowPos - RootPos);
            Anim.AnimCurveDate.ShowPos = Anim.AnimCurveDate.dir * Anim.FacePos + RootPos;
            ShowPos = Anim.AnimCurveDate.ShowPos;
        }
        else
        {
            // While idle, both samples are held at the start baseline, so the next playback begins
            // with no jump.
            if (Anim.X_POS || Anim.Y_POS || Anim.Z_POS) Anim.AnimCurveDate.newPos_E = Anim.AnimCurveDate.newPos_S = Anim.AnimCurveDate._newPos;
            if (Anim.R_Rot) Anim.AnimCurveDate.Temp_Dir = Quaternion.Inverse(Self.rotation) * Self.forward;

        }
        if (KeepY)
        {
            ShowPos.y = 0;
            RootPos.y = 0;
        }
    }
    /// <summary>
    /// 重设本次动画坐标偏差为零
    /// </summary>
    public virtual void AnimReset()
    {
        // Only clips whose norTime is above zero are rebased to their start pose and forward axis.
        for (int i = 0; i < CALMEVIO_Anims.Length; i++)
            if (CALMEVIO_Anims[i].Anim.norTime > 0)
            {
                if (CALMEVIO_Anims[i].Anim.X_POS || CALMEVIO_Anims[i].Anim.Y_POS || CALMEVIO_Anims[i].Anim.Z_POS) CALMEVIO_Anims[i].Anim.AnimCurveDate.newPos_E = CALMEVIO_Anims[i].Anim.AnimCurveDate.newPos_S = CALMEVIO_Anims[i].Anim.AnimCurveDate._newPos;

                if (CALMEVIO_Anims[i].Anim.R_Rot) CALMEVIO_Anims[i].Anim.AnimCurveDate.Temp_Dir = Quaternion.Inverse(Self.rotation) * Self.forward;
                Debug.Log("norTime> 0");
            }

        Debug.Log("重置了位置");
    }
    /// <summary>
    /// 动画切换，产生预判，提前预加载击出帧，从而获取动画初始动画渲染模型的位置
    /// </summary>
    /// <param name="Anims">Anims.</param>
    public virtual void AnimChange(CALMEVIO_Anim[] Anims)
    {

        // Each clip is visited every frame. A clip is treated as just started when norTime > 0 and
        // _time is still 0.
        foreach (CALMEVIO_Anim Anim in Anims)
        {
            if (PlayingAnim)
            {
                //预判：reset判定帧
                if (Anim.Anim.reset && Anim.Anim.norTime > 0 && Anim.Anim._time == 0)
                {
                    AnimReset();
                    //用于确定动画初始化的向量
                    Anim.Anim.AnimCurveDate.q1 = new Quaternion(Anim.Anim.AnimCurveDate.RotX.Evaluate(Anim.Anim.time),
                                                               Anim.Anim.AnimCurveDate.RotY.Evaluate(Anim.Anim.time),
                                                               Anim.Anim.AnimCurveDate.RotZ.Evaluate(Anim.Anim.time),
                                                               Anim.Anim.AnimCurveDate.RotW.Evaluate(Anim.Anim.time));

                    Anim.Anim.AnimCurveDate.BipNormal = MainBip.position - Anim.Anim.AnimCurveDate.q1 * Vector3.right;
                    Anim.Anim.AnimCurveDate._BipNormal = new Vector3(Anim.Anim.AnimCurveDate.BipNormal.x, Self.position.y, Anim.Anim.AnimCurveDate.BipNormal.z);
                    Anim.Anim.AnimCurveDate.q2_Temp = Quaternion.LookRotation(Anim.Anim.AnimCurveDate._BipNormal - Self.position);
                    Anim.Anim.AnimCurveDate.e2 = Anim.Anim.AnimCurveDate.q2_Temp.eulerAngles;
                }


                //判定帧，预加载动画初始帧，从现在转换到我要转的动画
                if (Anim.Anim.norTime > 0 && Anim.Anim._time == 0 && Anim != PlayingAnim)
                {
                    // Stores the blend length and zeroes both blend timers. It also snapshots the
                    // outgoing clip's bone target for CanRot_To_CanRot.
                    Blend_Time = Anim.Anim.blend; Blendtime = 0; BlendTime = 0; Blend_Bip = PlayingAnim.Anim.AnimCurveDate._Blend_Bip;
                    //记录正在播放的动作，用来判断覆盖动画运行的方向
                    if (!OveringAnim) OveringAnim = PlayingAnim;

                    PlayingAnim = Anim;
                    //Animation选用策略
                    if (!OveringAnim.Anim.R_Rot && !PlayingAnim.Anim.R_Rot) BlendState = BlendStates.CanTRot_To_CanTRot;
                    if (OveringAnim.Anim.R_Rot && !PlayingAnim.Anim.R_Rot) BlendState = BlendStates.CanRot_To_CanTRot;
                    if (!OveringAnim.Anim.R_Rot && PlayingAnim.Anim.R_Rot) BlendState = BlendStates.CanTRot_To_CanRot;
                    if (OveringAnim.Anim.R_Rot && PlayingAnim.Anim.R_Rot) BlendState = BlendStates.CanRot_To_CanRot;

                    // Zeroing stops a turn left over from earlier playback from being applied on
                    // the clip's first late update.
                    Anim.Anim.AnimCurveDate.Blend_Root = Vector3.zero;
                    //需要每次转换之前是0，才有利于计算
                }

            }
            //最初播放的动画作为Plauying
            else if (Anim.Anim.norTime > 0 && Anim.Anim._time == 0) PlayingAnim = Anim;




            // _time counts seconds since start and is only advanced while norTime > 0. The reset
            // flag is consumed after one pass.
            if (Anim.Anim.norTime > 0) Anim.Anim._time += Time.deltaTime;
            if (Anim.Anim.reset) Anim.Anim.reset = false;



        }
        // With nothing to blend from, the state follows only the current clip's R_Rot.
        if (PlayingAnim != null && OveringAnim == null)
        {
            Blending = false;
            if (PlayingAnim.Anim.R_Rot) BlendState = BlendStates.CanRot; else BlendState = BlendStates.CanTRot;

        }


        //插值，权重之和为1,BlendTime = Blendtime / Blend_Time不能使用*Time.deltaTime 防止blendtime的计数快于blend_time，并且需要max
        if (PlayingAnim != null && OveringAnim != null)
        {

            Blending = true;
            Blendtime = Blendtime + Time.deltaTime;

            // The weight is elapsed time over blend length, clamped to 0..1. With a blend of 0.25
            // and a deltaTime of 0.05, it reaches 0.6 after three frames and 1 from the fifth
            // frame on. A zero blend length gives infinity, which Clamp01 turns into 1.
            BlendTime = Blendtime / Blend_Time;


            Blendtime = Mathf.Clamp(Blendtime, 0, Blend_Time);
            BlendTime = Mathf.Clamp01(BlendTime);

        }

        // The blend ends once the outgoing clip's norTime falls back to 0. The next pass then sets
        // Blending to false.
        if (OveringAnim && OveringAnim.Anim.norTime == 0) OveringAnim = null;

    }
    /// <summary>
    /// 进入战斗卡
    /// </summary>
    public virtual float Interactive(Transform Self, CALMEVIO_Animation AnimMove_Self, bool canMove, CALMEVIO_Animation AnimMove_Other, bool canRotation, float angle, float MoveSmooth, float RotSmooth)
    {
        // Compares this instance's RootRot, turned 90° about Y, with the other's RootRot. The body
        // is then turned by the difference from 90°. When canRotation is false, the angle passed
        // in is returned unchanged.
        if (canRotation)
        {
            angle = Quaternion.Angle(AnimMove_Self.RootRot * Quaternion.Euler(0, 90, 0), AnimMove_Other.RootRot);

            Self.Rotate(Vector3.up * (angle - 90) * Time.deltaTime * RotSmooth, Space.World);

        }
        // The gap from own RootPos to the other's ShowPos becomes WoldPos. The next AnimMoveUpdate
        // consumes it.
        if (canMove) AnimMove_Self.WoldPos = AnimMove_Other.ShowPos - AnimMove_Self.RootPos;

        return angle;
    }
    /// <summary>
    /// 模型自身坐标的校准
    /// </summary>
    public virtual void OnDrawGizmos()
    {
        // Yellow marks ShowPos and its line back to RootPos. Gray marks RootPos.
        Gizmos.color = Color.yellow; Gizmos.DrawWireSphere(ShowPos, 0.1F); Gizmos.DrawLine(ShowPos, RootPos);
        Gizmos.color = Color.gray; Gizmos.DrawSphere(RootPos, 0.1F);
    }
}
