/*
 * Declares the enumerations shared by the character, combat, AI, cloth, UI and weapon code. Each
 * one is marked Serializable and none assigns explicit values, so every member's integer is its
 * position counted from zero. Stored or serialized enum fields keep that integer, so inserting,
 * removing or reordering members changes what existing data means. Casting between two enums maps
 * by position only.
 */
using System;

[Serializable]
public enum AIModes {
	Disabled,
	OnlyIdle,
	OnlyBackNormal,
	OnlyMove,
	OnlyAttack,
	OnlyInteract,
	OnlyDefense,
	Free,
}

[Serializable]
public enum AI_Levels {
	VeryEasy,
	Easy,
	Normal,
	Hard,
	VeryHard,
}

[Serializable]
public enum AI_TargetDirections {
	forward,
	forwardLeft,
	forwardRight,
	backLeft,
	backRight,
}

[Serializable]
public enum AnimListModes {
	Idle,
	BackNormal,
	Move,
	Attack,
	Character,
	Interact,
	Defense,
	Weapon,
}

[Serializable]
public enum AttackMessageModes {
	Forward,
	Back,
	Left,
	Right,
	Up,
	Down,
}

[Serializable]
public enum AttackModes {
	Normal_Attack,
	Add_Normal_Attack,
	Add_Up_Attack,
	Add_Down_Attack,
	Sprint_Attack,
	UpWall_Attack,
}

[Serializable]
public enum AttackingStates {
	None,
	Ing,
	Change,
}

/// <summary>
/// The none member comes last (value 2), so a field of this type that is never assigned holds
/// GetMessage, the zero value, rather than none.
/// </summary>
[Serializable]
public enum AudioSets {
	GetMessage,
	Man,
	none,
}

[Serializable]
public enum BackNormalSpecialAdds {
	FreeCombat,
	FreeCombat2,
	Karate,
	Karate2,
	MuayTai,
	MuayTai2,
	Taekwondo,
	Taekwondo2,
	KungFu,
	StreetFright,
	StreetFright2,
}

[Serializable]
public enum BackNormalSpecials {
	Fat,
	Normal,
}

/// <summary>
/// None is 0, so an unassigned field means None; the nine other members run from Gently_Head as 1
/// to UpBody as 9.
/// </summary>
[Serializable]
public enum BeatenModes {
	None,
	Gently_Head,
	Gently_Pelvis,
	Heavy_Head,
	Heavy_Pelvis,
	Heavy_Leg,
	Fly_Head,
	Fly_Pelvis,
	Fly_Leg,
	UpBody,
}

[Serializable]
public enum BlendStates {
	CanRot,
	CanTRot,
	CanTRot_To_CanTRot,
	CanTRot_To_CanRot,
	CanRot_To_CanTRot,
	CanRot_To_CanRot,
}

[Serializable]
public enum Bones {
	Head,
	Fore_L,
	Hand_L,
	Fore_R,
	Hand_R,
	Calf_L,
	Foot_L,
	Calf_R,
	Foot_R,
	Weapon,
}

[Serializable]
public enum CharacterBackNormalStates {
	Sky_Any,
	Ground_Lie,
	Ground_Stomach,
}

[Serializable]
public enum CharacterBeatenStates {
	None,
	Sky_Any,
	Ground_Stand,
	Ground_FallDown,
}

[Serializable]
public enum CharacterFaceStates {
	Lie,
	Stomach,
}

[Serializable]
public enum CharacterIdleStates {
	Sky_Stand,
	Sky_Lie,
	Sky_Stomach,
	Ground_Stand,
	Ground_Lie,
	Ground_Stomach,
}

[Serializable]
public enum CharacterMainStates {
	Normal,
	Abnormal,
}

[Serializable]
public enum CharacterMoveStates {
	None,
	Run,
	Sprint,
	UpWall,
	LockMove,
	LockRun,
}

/// <summary>
/// Nine members, Idle as 0 through Die as 8; a field that is never assigned holds Idle.
/// </summary>
[Serializable]
public enum CharacterStates {
	Idle,
	BackNormal,
	Move,
	Attack,
	Beaten,
	Interact,
	BeInteract,
	Defense,
	Die,
}

[Serializable]
public enum ClothColliderDirection {
	up,
	right,
	forward,
}

/// <summary>
/// None is the last member (value 3); a field that is never assigned holds Line instead.
/// </summary>
[Serializable]
public enum ClothShowStates {
	Line,
	UpAndRight,
	DownAndLeft,
	None,
}

/// <summary>
/// None is value 2 here, so a field that is never set holds Capsule.
/// </summary>
[Serializable]
public enum ColliderStates {
	Capsule,
	Character,
	None,
}

[Serializable]
public enum DataValueModes {
	Add,
	Minus,
}

[Serializable]
public enum DefenseModes {
	Ready,
	Attack,
	Interact,
}

[Serializable]
public enum DefenseStates {
	None,
	Ready,
	Forward,
	Left,
	Right,
	Up,
	Down,
	Random,
}

/// <summary>
/// None is value 2, so the zero default is Destroy rather than None.
/// </summary>
[Serializable]
public enum DestroyCharacterStates {
	Destroy,
	SetActive,
	None,
}

[Serializable]
public enum EffectCreateModes {
	Anim,
	Hand,
}

[Serializable]
public enum EffectModes {
	Normal,
	GentlyBeaten,
	HeavyBeaten,
}

[Serializable]
public enum FaceForceStates {
	forward,
	back,
	left,
	right,
	H_Auto,
	V_Auto,
	Auto,
}

[Serializable]
public enum GroundStates {
	grounded,
	sky,
	down,
	buffer,
	up,
}

/// <summary>
/// Holds the same six states as CharacterIdleStates but in another order: here GroundStand is 0,
/// there Sky_Stand is 0, so an integer cast between the two gives a different state.
/// </summary>
[Serializable]
public enum IdleStates {
	GroundStand,
	GroundLie,
	GroundStomach,
	SkyStand,
	SkyLie,
	SkyStomach,
}

[Serializable]
public enum InteractClasses {
	classA,
	classB,
	classC,
	classD,
}

[Serializable]
public enum InteractStates {
	None,
	Ready,
	Initiative,
	Passive,
	Over,
	BreakOff,
}

[Serializable]
public enum InteractWeaponStates {
	Get,
	PickUp,
	Throw,
	ThrowToTarget,
}

[Serializable]
public enum MainMoveStates {
	Walk,
	Run,
	Sprint,
	UpWall,
	LockMove,
}

[Serializable]
public enum MoveStates {
	none,
	ready,
	moving,
	stop,
}

[Serializable]
public enum RubberType {
	Custom,
	RubberDuck,
	HardRubber,
	Jelly,
	SoftLatex,
}

[Serializable]
public enum UINextStates {
	one,
	other,
	addOne,
	addOther,
}

[Serializable]
public enum UIOpenStates {
	self,
	name,
	path,
}

[Serializable]
public enum URSGUIPosState {
	Up_Left,
	Up_Right,
	Mid,
	Down_Left,
	Down_Right,
}

/// <summary>
/// none is 0, and the eight weapons follow from Axe as 1 to WoodStick as 8.
/// </summary>
[Serializable]
public enum WeaponStates {
	none,
	Axe,
	BaseballBat,
	Baton,
	BeerBottle,
	Dagger,
	Katana,
	WatermelonKnife,
	WoodStick,
}

[Serializable]
public enum WeaponTypes {
	Long,
	Middle,
	Short,
	JustThrow,
	JustAttack,
}

/// <summary>
/// Twelve behaviours, Idle as 0 through Interact as 11, with the four LockMove_ members in F, L, R,
/// B order at 3 to 6.
/// </summary>
[Serializable]
public enum _AIBehavior {
	Idle,
	Run,
	Sprint,
	LockMove_F,
	LockMove_L,
	LockMove_R,
	LockMove_B,
	UpToWall,
	Attack,
	BeAttack,
	Defense,
	Interact,
}

[Serializable]
public enum attackStates {
	normal,
	sprint,
	abnormal,
}

[Serializable]
public enum moveDir {
	Forward,
	Free,
}

[Serializable]
public enum networkStates {
	none,
	server,
	client,
}

[Serializable]
public enum selectTagModes {
	tag,
	icon,
}

[Serializable]
public enum weaponRotDirections {
	up,
	forward,
	right,
}
