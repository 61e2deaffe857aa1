/// <summary>
/// Assigns AI behaviour modes and difficulty levels to up to six AI-driven characters: one second
/// player and five enemies. SetAI reads the current game setup from GameMainControl and
/// TemporaryTask, if present, and converts their difficulty strings with StringToEnum. It then sets
/// a movement mode for every assigned character through AIMoveState. The other context-menu methods
/// switch all characters to a single fixed mode. Each method skips any slot left unassigned.
/// </summary>
[System.Serializable]
public class AIControl : UnityEngine.MonoBehaviour {
    public _AI MainPlayer;
    /// <summary>
    /// Each of these slots may stay unassigned; every method tests it with Unity's object-to-bool
    /// check before touching it.
    /// </summary>
    public _AI SecondPlayer;
    public _AI Enemy_A;
    public _AI Enemy_B;
    public _AI Enemy_C;
    public _AI Enemy_D;
    public _AI Enemy_E;
    /// <summary>
    /// Passed to each character by AIMoveState. The other mode setters leave the characters' own
    /// flag unchanged.
    /// </summary>
    public bool ifNav;
    /// <summary>
    /// Checks every branch in turn rather than returning early, but the strings are all different,
    /// so at most one branch matches. Two spellings both map to VeryHard. Any other input,
    /// including null or an empty string, keeps the VeryEasy default.
    /// </summary>
    public virtual AI_Levels StringToEnum(string s) {
        var diff = AI_Levels.VeryEasy;
        if (s == "无") {
            diff = AI_Levels.VeryEasy;
        }
        if (s == "简单") {
            diff = AI_Levels.Easy;
        }
        if (s == "普通") {
            diff = AI_Levels.Normal;
        }
        if (s == "困难") {
            diff = AI_Levels.Hard;
        }
        if (s == "最难" || s == "超难") {
            diff = AI_Levels.VeryHard;
        }
        return diff;
    }
    [UnityEngine.ContextMenu("SetAI")]
    public virtual void SetAI() {
        // Either lookup returns null when no such object is active in the scene, and every branch
        // below tests for that.
        var gameMainControl = (GameMainControl)FindObjectOfType(typeof(GameMainControl));
        var temporaryTask = (TemporaryTask)FindObjectOfType(typeof(TemporaryTask));
        // Without a GameMainControl, the characters move freely and keep whatever AI_Level they
        // already had.
        if (!gameMainControl) {
            AIMoveState(AIModes.Free);
        }
        // Each level is read from the current mission's entry, chosen by chapter and then by
        // mission ID. Player_02 goes to SecondPlayer, and Enemy_01 to Enemy_05 go to Enemy_A to
        // Enemy_E in order.
        if (gameMainControl && gameMainControl.GameMode == "剧情模式") {
            AIMoveState(AIModes.Free);
            if (SecondPlayer) {
                SecondPlayer.AI_Level = StringToEnum(gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].Player_02.AI);
            }
            if (Enemy_A) {
                Enemy_A.AI_Level = StringToEnum(gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].Enemy_01.AI);
            }
            if (Enemy_B) {
                Enemy_B.AI_Level = StringToEnum(gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].Enemy_02.AI);
            }
            if (Enemy_C) {
                Enemy_C.AI_Level = StringToEnum(gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].Enemy_03.AI);
            }
            if (Enemy_D) {
                Enemy_D.AI_Level = StringToEnum(gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].Enemy_04.AI);
            }
            if (Enemy_E) {
                Enemy_E.AI_Level = StringToEnum(gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].Enemy_05.AI);
            }
        }
        // In this mode all characters share the single Difficulty string. For example, "困难" gives
        // every assigned character AI_Levels.Hard.
        if (gameMainControl && gameMainControl.GameMode == "对战模式") {
            // When UseNetwork is set, local AI movement is switched off; otherwise the characters
            // move freely.
            if (gameMainControl.UseNetwork) {
                AIMoveState(AIModes.Disabled);
            }
            else {
                AIMoveState(AIModes.Free);
            }
            if (SecondPlayer) {
                SecondPlayer.AI_Level = StringToEnum(gameMainControl.Difficulty);
            }
            if (Enemy_A) {
                Enemy_A.AI_Level = StringToEnum(gameMainControl.Difficulty);
            }
            if (Enemy_B) {
                Enemy_B.AI_Level = StringToEnum(gameMainControl.Difficulty);
            }
            if (Enemy_C) {
                Enemy_C.AI_Level = StringToEnum(gameMainControl.Difficulty);
            }
            if (Enemy_D) {
                Enemy_D.AI_Level = StringToEnum(gameMainControl.Difficulty);
            }
            if (Enemy_E) {
                Enemy_E.AI_Level = StringToEnum(gameMainControl.Difficulty);
            }
        }
        // This block runs last, so an enabled TemporaryTask replaces the mode and levels set
        // above. For example, a networked versus game first sets Disabled, and this block then
        // turns it back to Free.
        if (temporaryTask && temporaryTask.Enabled) {
            AIMoveState(AIModes.Free);
            if (SecondPlayer) {
                SecondPlayer.AI_Level = StringToEnum(temporaryTask.Missions[temporaryTask.id].Player_02.AI);
            }
            if (Enemy_A) {
                Enemy_A.AI_Level = StringToEnum(temporaryTask.Missions[temporaryTask.id].Enemy_01.AI);
            }
            if (Enemy_B) {
                Enemy_B.AI_Level = StringToEnum(temporaryTask.Missions[temporaryTask.id].Enemy_02.AI);
            }
            if (Enemy_C) {
                Enemy_C.AI_Level = StringToEnum(temporaryTask.Missions[temporaryTask.id].Enemy_03.AI);
            }
            if (Enemy_D) {
                Enemy_D.AI_Level = StringToEnum(temporaryTask.Missions[temporaryTask.id].Enemy_04.AI);
            }
            if (Enemy_E) {
                Enemy_E.AI_Level = StringToEnum(temporaryTask.Missions[temporaryTask.id].Enemy_05.AI);
            }
        }
    }
    /// <summary>
    /// Sets only AIMode. Unlike AIMoveState, it neither copies ifNav nor calls AIMoveSet, and it
    /// never touches target directions.
    /// </summary>
    [UnityEngine.ContextMenu("CloseAI")]
    public virtual void CloseAI() {
        if (SecondPlayer) {
            SecondPlayer.AIMode = AIModes.OnlyIdle;
        }
        if (Enemy_A) {
            Enemy_A.AIMode = AIModes.OnlyIdle;
        }
        if (Enemy_B) {
            Enemy_B.AIMode = AIModes.OnlyIdle;
        }
        if (Enemy_C) {
            Enemy_C.AIMode = AIModes.OnlyIdle;
        }
        if (Enemy_D) {
            Enemy_D.AIMode = AIModes.OnlyIdle;
        }
        if (Enemy_E) {
            Enemy_E.AIMode = AIModes.OnlyIdle;
        }
    }
    /// <summary>
    /// Like CloseAI, this changes AIMode alone on each assigned character.
    /// </summary>
    [UnityEngine.ContextMenu("OnlyBackNormal")]
    public virtual void OnlyBackNormal() {
        if (SecondPlayer) {
            SecondPlayer.AIMode = AIModes.OnlyBackNormal;
        }
        if (Enemy_A) {
            Enemy_A.AIMode = AIModes.OnlyBackNormal;
        }
        if (Enemy_B) {
            Enemy_B.AIMode = AIModes.OnlyBackNormal;
        }
        if (Enemy_C) {
            Enemy_C.AIMode = AIModes.OnlyBackNormal;
        }
        if (Enemy_D) {
            Enemy_D.AIMode = AIModes.OnlyBackNormal;
        }
        if (Enemy_E) {
            Enemy_E.AIMode = AIModes.OnlyBackNormal;
        }
    }
    [UnityEngine.ContextMenu("OnlyMove")]
    public virtual void OnlyMove() {
        // Goes through AIMoveState rather than assigning AIMode directly, so ifNav is copied and
        // AIMoveSet runs as well.
        AIMoveState(AIModes.OnlyMove);
    }
    /// <summary>
    /// For each assigned character, sets AIMode and ifNav before calling AIMoveSet. Each enemy then
    /// gets a different fixed target direction; SecondPlayer gets none.
    /// </summary>
    public virtual void AIMoveState(AIModes aiMode) {
        if (SecondPlayer) {
            SecondPlayer.AIMode = aiMode;
            SecondPlayer.ifNav = ifNav;
            SecondPlayer.AIMoveSet();
        }
        if (Enemy_A) {
            Enemy_A.AIMode = aiMode;
            Enemy_A.ifNav = ifNav;
            Enemy_A.AIMoveSet();
            // Written after AIMoveSet returns, so any direction present at that point is replaced
            // by this one.
            Enemy_A.ai_Move.CharacterAIData.targetDirection = AI_TargetDirections.forward;
        }
        if (Enemy_B) {
            Enemy_B.AIMode = aiMode;
            Enemy_B.ifNav = ifNav;
            Enemy_B.AIMoveSet();
            Enemy_B.ai_Move.CharacterAIData.targetDirection = AI_TargetDirections.backLeft;
        }
        if (Enemy_C) {
            Enemy_C.AIMode = aiMode;
            Enemy_C.ifNav = ifNav;
            Enemy_C.AIMoveSet();
            Enemy_C.ai_Move.CharacterAIData.targetDirection = AI_TargetDirections.forwardRight;
        }
        if (Enemy_D) {
            Enemy_D.AIMode = aiMode;
            Enemy_D.ifNav = ifNav;
            Enemy_D.AIMoveSet();
            Enemy_D.ai_Move.CharacterAIData.targetDirection = AI_TargetDirections.backRight;
        }
        if (Enemy_E) {
            Enemy_E.AIMode = aiMode;
            Enemy_E.ifNav = ifNav;
            Enemy_E.AIMoveSet();
            Enemy_E.ai_Move.CharacterAIData.targetDirection = AI_TargetDirections.forwardLeft;
        }
    }
    [UnityEngine.ContextMenu("OnlyAttack")]
    public virtual void OnlyAttack() {
        if (SecondPlayer) {
            SecondPlayer.AIMode = AIModes.OnlyAttack;
        }
        if (Enemy_A) {
            Enemy_A.AIMode = AIModes.OnlyAttack;
        }
        if (Enemy_B) {
            Enemy_B.AIMode = AIModes.OnlyAttack;
        }
        if (Enemy_C) {
            Enemy_C.AIMode = AIModes.OnlyAttack;
        }
        if (Enemy_D) {
            Enemy_D.AIMode = AIModes.OnlyAttack;
        }
        if (Enemy_E) {
            Enemy_E.AIMode = AIModes.OnlyAttack;
        }
    }
    [UnityEngine.ContextMenu("OnlyInteract")]
    public virtual void OnlyInteract() {
        if (SecondPlayer) {
            SecondPlayer.AIMode = AIModes.OnlyInteract;
        }
        if (Enemy_A) {
            Enemy_A.AIMode = AIModes.OnlyInteract;
        }
        if (Enemy_B) {
            Enemy_B.AIMode = AIModes.OnlyInteract;
        }
        if (Enemy_C) {
            Enemy_C.AIMode = AIModes.OnlyInteract;
        }
        if (Enemy_D) {
            Enemy_D.AIMode = AIModes.OnlyInteract;
        }
        if (Enemy_E) {
            Enemy_E.AIMode = AIModes.OnlyInteract;
        }
    }
    [UnityEngine.ContextMenu("OnlyDefense")]
    public virtual void OnlyDefense() {
        if (SecondPlayer) {
            SecondPlayer.AIMode = AIModes.OnlyDefense;
        }
        if (Enemy_A) {
            Enemy_A.AIMode = AIModes.OnlyDefense;
        }
        if (Enemy_B) {
            Enemy_B.AIMode = AIModes.OnlyDefense;
        }
        if (Enemy_C) {
            Enemy_C.AIMode = AIModes.OnlyDefense;
        }
        if (Enemy_D) {
            Enemy_D.AIMode = AIModes.OnlyDefense;
        }
        if (Enemy_E) {
            Enemy_E.AIMode = AIModes.OnlyDefense;
        }
    }
}
