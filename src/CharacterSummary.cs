/*
 * Unity component that keeps a character's descriptive fields editable on the object and returns
 * three of its text fields through overridable getters.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSummary : MonoBehaviour
{
	//角色的名子
	public string Name;
	
	//性别
	public string Sex = "男";
	
	//年龄
	public int Years;
	
	//身高
	public float Height = 180;
	
	//体重
	public string Weight = "标准";
	
	//国籍
	public string Nationality = "中国";
	
	//性格
	public string Personality;
	
	//学校
	public string School;
	
	//简介
	public string Summary;

	public virtual string GetSex ()
	{
		// Starting from null, each character of Sex is appended in turn; an empty Sex leaves the
		// result null rather than an empty string.
		string str = null;
		for (int i = 0; i < Sex.Length; i++) {
			str += Sex [i];	
		}
		return str;
	}

	public virtual string GetWeight ()
	{
		string str = null;
		for (int i = 0; i < Weight.Length; i++) {
			str += Weight [i];	
		}
		return str;
	}

	public virtual string GetSchool ()
	{
		string str = null;
		for (int i = 0; i < School.Length; i++) {
			str += School [i];	
		}
		return str;
	}

	public virtual void Main ()
	{
	}
}
