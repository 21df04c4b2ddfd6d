/*
 * Holds the game's global progress as static values: muscle level, muscle amounts, money, diamonds
 * and related counters. Awake reads each one from PlayerPrefs, using the field's own name as the
 * key. It then loads starting values from the "Muscle" and "MuscleNextDayPanel" settings. Each
 * public property setter writes the new value back to PlayerPrefs at once, and most of them
 * broadcast an EventManager event so listeners react to the change. Large muscle amounts are
 * NumberInfo values, saved as their showInfo strings and rebuilt with
 * GameTool.GetNumberInfoByString.
 */
using UnityEngine;
using System;
using System.Text;
using System.Linq.Expressions;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using LitJson;

public class GlobalData : MonoBehaviour {

	
	/// <summary>
	/// These backing field names double as PlayerPrefs keys through GetMemberName, so renaming a
	/// field loses the value saved under its old name.
	/// </summary>
	private static int i_MuscleLevel = 0;
	private static NumberInfo n_MuscleCount;
	private static NumberInfo n_AddMuscleCount;
	private static NumberInfo n_ClickAddMuscle;

	//存储纯数
	private static string s_MuscleCount = "";
	private static string s_AddMuscleCount = "";
	private static string s_ClickAddMuscle = "";
	private static int i_MoneyCount = 0;
	private static int i_DiamondCount = 0;

	private static int i_CurrentClickMuscleStateValue = 0;
	public static int i_NeedClickToBigActionValue = 150;


	public const int i_MaxCanSelectBodyPart = 3;
	private static int i_UnLockScreenNumber = 0;
	/// <summary>
	/// Muscle gain after the multiplier is applied. The N_AddMuscleCount and
	/// I_AddMuscleTotalUpValue setters recompute it, and it is never saved.
	/// </summary>
	public static NumberInfo realAddMuscleValue;
	public static float i_BrostTime = 10;
	public static float i_BrostUpValue = 1.3f;

	public static int passLoginDayFromFirst = 0;
	public static int addTimeNowValue = 3;
	public static int autoTimeAddValue = 0;

	/// <summary>
	/// 累积增加肌肉的buff点
	/// </summary>
	public static float addMuscleTotalUpValue = 0;

	/// <summary>
	/// 肌肉收益统计值
	/// </summary>
	private static int jileiMoneyCount = 0;

	public static float possibleGetMoney = 0f;
	public static int rewardValue1 = 0;
	public static int rewardValue2 = 0;

	public static int  begin_muscleValue = 0;
	public static int begin_muscleBeilv = 0;
	public static int begin_muscleClickValue = 0;

	
	public static Dictionary<string,BodySizeCmShowData> sizeCM_Dic = new Dictionary<string, BodySizeCmShowData>();


	private void Awake() {
		i_MuscleLevel = PlayerPrefs.GetInt( GetMemberName( () =>  i_MuscleLevel));
		s_MuscleCount = PlayerPrefs.GetString(GetMemberName( () =>  s_MuscleCount));
		// An empty saved muscle string marks a first run. The check happens here, before the
		// N_MuscleCount setter below writes a value back.
		bool isNewGame = string.IsNullOrEmpty(s_MuscleCount);
		s_AddMuscleCount = PlayerPrefs.GetString( GetMemberName( () =>  s_AddMuscleCount));
		s_ClickAddMuscle = PlayerPrefs.GetString( GetMemberName( () =>  s_ClickAddMuscle));
		i_MoneyCount = PlayerPrefs.GetInt( GetMemberName( () =>  i_MoneyCount));
		i_UnLockScreenNumber = PlayerPrefs.GetInt(GetMemberName(() =>  i_UnLockScreenNumber),i_UnLockScreenNumber);
		i_DiamondCount = PlayerPrefs.GetInt( GetMemberName( () =>  i_DiamondCount));
		i_CurrentClickMuscleStateValue =PlayerPrefs.GetInt( GetMemberName( () =>  i_CurrentClickMuscleStateValue));

		// Assigning through the capitalized properties from here on also saves each value again
		// and broadcasts its change event. The plain field reads above do neither.
		I_AddMuscleTotalUpValue = PlayerPrefs.GetFloat( GetMemberName( () =>  addMuscleTotalUpValue),addMuscleTotalUpValue);
		I_JiLeiMoneyCount =  PlayerPrefs.GetInt(GetMemberName(() =>  jileiMoneyCount),jileiMoneyCount);
		N_MuscleCount = GameTool.GetNumberInfoByString(s_MuscleCount);
		N_AddMuscleCount = GameTool.GetNumberInfoByString(s_AddMuscleCount);
		N_ClickAddMuscle = GameTool.GetNumberInfoByString(s_ClickAddMuscle);

		// The setting row is read by index: 0 is the starting muscle, 1 the per-level click
		// multiplier, 2 the base click value.
		string[] data = GameSetting.Instance.GetSettingInfo("Muscle");
		begin_muscleValue = StringUtil.ToInt(data[0]);
		begin_muscleBeilv = StringUtil.ToInt(data[1]);
		begin_muscleClickValue = StringUtil.ToInt(data[2]);

		// Click gain is level * begin_muscleBeilv + begin_muscleClickValue, so it replaces the
		// saved s_ClickAddMuscle. For example, level 3, multiplier 2 and base 5 give 11. The
		// I_MuscleLevel setter repeats the same formula.
		N_ClickAddMuscle = GameTool.GetNumberInfoByString((I_MuscleLevel * begin_muscleBeilv + begin_muscleClickValue).ToString());
		if (isNewGame) {
			// Only a first run gets the starting muscle, added to the value parsed from the empty
			// string.
			N_MuscleCount += GameTool.GetNumberInfoByNumber(begin_muscleValue);
		}

		string[] data1 = GameSetting.Instance.GetSettingInfo("MuscleNextDayPanel");
		possibleGetMoney = StringUtil.ToFloat(data1[0]);
		rewardValue1 = StringUtil.ToInt(data1[1]);
		rewardValue2 = StringUtil.ToInt(data1[2]);
	}

	public static int I_MuscleLevel {
		get { 
			return i_MuscleLevel;
		}
		set { 
			i_MuscleLevel = value ;
			// The click gain is recomputed before the level is saved, so it always follows the new
			// level.
			N_ClickAddMuscle = GameTool.GetNumberInfoByString((I_MuscleLevel * begin_muscleBeilv + begin_muscleClickValue).ToString());
			PlayerPrefs.SetInt(GlobalData.GetMemberName(() =>  i_MuscleLevel),i_MuscleLevel);
		}
	}

	public static NumberInfo N_MuscleCount {
		get { 
			return n_MuscleCount;
		}
		set { 
			n_MuscleCount = value ;
			// Saved as the showInfo string, which Awake parses back on the next start.
			s_MuscleCount = n_MuscleCount.showInfo;
			PlayerPrefs.SetString(GlobalData.GetMemberName(() =>  s_MuscleCount),s_MuscleCount);
			EventManager.OnMuscleValueChange.BroadCastEvent();
		}
	}
	public static NumberInfo N_AddMuscleCount {
		get {
			return n_AddMuscleCount ;
		}
		set {
			n_AddMuscleCount = value;
			s_AddMuscleCount = n_AddMuscleCount.showInfo;
			// The multiplier is I_AddMuscleTotalUpValue + autoTimeAddValue, falling back to 1 when
			// that sum is zero or negative. A sum of 0 gives x1, and a sum of 2.5 gives x2.5.
			realAddMuscleValue = N_AddMuscleCount * (I_AddMuscleTotalUpValue + autoTimeAddValue <= 0f ? 1 : (I_AddMuscleTotalUpValue + autoTimeAddValue));
			PlayerPrefs.SetString(GlobalData.GetMemberName(() =>  s_AddMuscleCount),s_AddMuscleCount);
			EventManager.OnMuscleAddValueChange.BroadCastEvent();
		}
	}
	public static int I_MoneyCount {
		get {
			return i_MoneyCount ;
		}
		set {
			i_MoneyCount = value;
			PlayerPrefs.SetInt(GlobalData.GetMemberName(() =>  i_MoneyCount),i_MoneyCount);
			EventManager.OnMoneyValueChange.BroadCastEvent();

		}
	}
	public static int I_DiamondCount {
		get {
			return i_DiamondCount ;
		}
		set {
			i_DiamondCount = value;
			PlayerPrefs.SetInt( GlobalData.GetMemberName(() =>  i_DiamondCount),i_DiamondCount);
			EventManager.OnDiamondValueChange.BroadCastEvent();

		}
	}
	public static int I_CurrentClickMuscleStateValue {
		get {
			return i_CurrentClickMuscleStateValue ;
		}
		set {
			i_CurrentClickMuscleStateValue = value;
			PlayerPrefs.SetInt(GlobalData.GetMemberName(() => i_CurrentClickMuscleStateValue),i_CurrentClickMuscleStateValue);
		}
	}
	public static NumberInfo N_ClickAddMuscle {
		get {
			return n_ClickAddMuscle ;
		}
		set {
			n_ClickAddMuscle = value;
			s_ClickAddMuscle = n_ClickAddMuscle.showInfo;
			PlayerPrefs.SetString( GlobalData.GetMemberName(() =>  s_ClickAddMuscle),s_ClickAddMuscle);
			EventManager.OnClickMuscleAddValueChange.BroadCastEvent();
		}
	}
	public static int I_UnLockScreenNumber {
		get {
			return i_UnLockScreenNumber ;
		}
		set {
			i_UnLockScreenNumber = value;
			PlayerPrefs.SetInt(GlobalData.GetMemberName(() => i_UnLockScreenNumber),i_UnLockScreenNumber);
			EventManager.OnUnLockSceneNumberValueChange.BroadCastEvent();
		}
	}
	public static int I_JiLeiMoneyCount {
		get { return jileiMoneyCount; }
		set {
			// The old value is kept so the event carries the change: going from 100 to 130
			// broadcasts 30.
			int temp = jileiMoneyCount;
			jileiMoneyCount = value;
			PlayerPrefs.SetInt(GetMemberName(() => jileiMoneyCount), jileiMoneyCount);
			EventManager.OnJiLeiMoneyCountValueChange.BroadCastEvent(jileiMoneyCount - temp);
		}
	}


	public static float I_AddMuscleTotalUpValue {
		get { return addMuscleTotalUpValue; }
		set {
			addMuscleTotalUpValue = value;
			PlayerPrefs.SetFloat(GetMemberName(() => addMuscleTotalUpValue),addMuscleTotalUpValue);
			// Skips the recompute while N_AddMuscleCount has no display text, but both events
			// below fire either way.
			if(!string.IsNullOrEmpty(N_AddMuscleCount.showInfo)) {
				realAddMuscleValue = N_AddMuscleCount * (I_AddMuscleTotalUpValue + autoTimeAddValue <= 0f ? 1 : (I_AddMuscleTotalUpValue + autoTimeAddValue));
			}
			EventManager.OnAllAddMuscleTempValueChange.BroadCastEvent();
			EventManager.OnMuscleAddValueChange.BroadCastEvent();
		}
	}

	/// <summary>
	/// Returns the name of the member read by a lambda such as () =&gt; i_MuscleLevel. The body
	/// must be a plain field or property access, otherwise the cast throws InvalidCastException.
	/// </summary>
	public static string GetMemberName<T>(Expression<Func<T>> memberExpression) {
		MemberExpression expressionBody = (MemberExpression) memberExpression.Body;
		return expressionBody.Member.Name;
	}
}
