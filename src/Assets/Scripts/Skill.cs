/*
 * Describes one skill: its name, type, effect values, effect and recast times, target, the scene
 * objects it uses and its UI icon. The parameterless constructor builds a "None" skill whose icon
 * is NoneSkillIcon under the battle UI's SkillIcons. The full constructor stores the given object
 * in the slot matching the type and points the other slots at the scene's DummyObject. UseSkill
 * enforces the recast time and triggers the UI recast animation.
 */
using UnityEngine;

//スキルを設定する時は基本同じような行数でStatus.csに書きましょう
public class Skill
{
    /// <summary>
    /// The field initializer runs on every construction, so a Skill can only be created while a
    /// "GameManager" object exists in the scene.
    /// </summary>
    GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    public struct SkillEffectValues
    {
        public float dHP;
        public float dAttack;
        public float dBallSpeed;
    }
    public struct SkillObjects
    {
        public GameObject InstallationObj;
        public GameObject FieldObj;
        public GameObject ProjectileObj;
    }
    public enum SkillTarget { User, Opponent, }
    public struct SkillTimes
    {
        public float effectTime;
        public float recastTime;
    }
    public enum SkillType { Default, Buff, Debuff, Installation, Field, Projectile }
    SkillType Type;
    public SkillEffectValues SetSkillEffectValue(float HP, float Attack, float BallSpeed)
    {
        SkillEffectValues eValues;
        eValues.dHP = HP;
        eValues.dAttack = Attack;
        eValues.dBallSpeed = BallSpeed;
        return eValues;
    }
    SkillEffectValues EffectValues;
    public SkillObjects SetSkillObjects(GameObject inst, GameObject field, GameObject proj)
    {
        SkillObjects objs;
        objs.InstallationObj = inst;
        objs.FieldObj = field;
        objs.ProjectileObj = proj;
        return objs;
    }
    SkillObjects SkillObjs;
    public SkillTimes SetSkillTimes(float eTime, float rTime)
    {
        SkillTimes times;
        times.effectTime = eTime;
        times.recastTime = rTime;
        return times;
    }
    SkillTimes Times;
    SkillTarget Target;
    public string Name;
    public GameObject SkillIconsObj;
    public GameObject IconObj;
    GameObject SkillsUIObj;
    /// <summary>
    /// Starts at 0, so the first use succeeds once Time.time reaches recastTime.
    /// </summary>
    float usedTimeOld;

    public Skill()
    {
        this.Name = "None";
        this.Type = SkillType.Default;
        GameObject dummyObj = GameObject.Find("DummyObject");
        this.EffectValues = SetSkillEffectValue(0, 0, 0);
        this.SkillObjs = SetSkillObjects(dummyObj, dummyObj, dummyObj);
        this.Times = SetSkillTimes(1.0f, 2.0f);
        this.Target = SkillTarget.User;
        this.SkillIconsObj = this.gameManager.BattleUIObj.transform.Find("SkillIcons").gameObject;
        this.IconObj = this.SkillIconsObj.transform.Find("NoneSkillIcon").gameObject;
    }
    /// <summary>
    /// Unlike the parameterless constructor, this one sets no icon objects; SetSkillIcon has to
    /// supply IconObj.
    /// </summary>
    public Skill(string arg_Name, SkillType arg_Type, SkillEffectValues eValues, SkillTimes times, GameObject obj, SkillTarget target = SkillTarget.User)
    {
        GameObject dummyObj = GameObject.Find("DummyObject");
        this.Name = arg_Name;
        this.SkillObjs = SetSkillObjects(dummyObj, dummyObj, dummyObj);
        this.Type = arg_Type;
        // Only Installation, Field and Projectile store obj; for Default, Buff and Debuff the
        // argument is dropped.
        switch (this.Type)
        {
            case SkillType.Installation:
                this.SkillObjs.InstallationObj = obj;
                break;
            case SkillType.Field:
                this.SkillObjs.FieldObj = obj;
                break;
            case SkillType.Projectile:
                this.SkillObjs.ProjectileObj = obj;
                break;
            default:
                break;
        }
        this.EffectValues = eValues;
        this.Times = times;
        this.Target = target;
    }
    public void SetSkillIcon(GameObject skillIconObj)
    {
        this.IconObj = skillIconObj;
    }

    public void UseSkill(Character user, float usedTime, int skillNum = -1)
    {
        // Presses inside the recast window do nothing. For example, with recast 2.0 and a last use
        // at 10.0, a press at 11.5 is ignored and one at 12.0 is accepted.
        if (usedTime - this.usedTimeOld >= Times.recastTime)
        {
            this.usedTimeOld = usedTime;
            // -1 skips the UI animation; Player passes 0..3 for the four icon slots.
            if (skillNum != -1) gameManager.BattleUIObj.GetComponent<BattleUIManager>().UsedSkillAnim(skillNum, Times.recastTime);
        }
    }
}
