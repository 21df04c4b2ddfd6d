/*
 * Describes one training instrument and keeps its level and upgrade-button state in PlayerPrefs.
 * Setting BuffValue or CostLessValue calls UpdateInfo, which derives the current gain
 * (equipintadd) and the upgrade cost (costMuscle) from the base values. The base values and power
 * must therefore be set before either setter runs.
 */
using UnityEngine;




public class InstrumentData {
	public int ID;
	public string name;
	public string des;
	public float power;

	/// <summary>
	/// 图片名
	/// </summary>
	public string spriteName;
	
	public string savePathBuff = "";
	public string savePathCost = "";

	/// <summary>
	/// 当前等级
	/// </summary>
	private int level;
	public int Level {
		get { return level; }
		set {
			level = value;
			// Level is saved under the instrument name plus "_Level", so instruments with the same
			// name share a level. This setter does not call UpdateInfo.
			PlayerPrefs.SetInt(this.name + "_Level" ,level);
			
		}
	}





	/// <summary>
	/// >0 显示视频升级按钮（1 免费+1，5 视频+5），0 隐藏
	/// </summary>
	public int VideoLevelUpIndex
	{
		// Keyed by both name and ID, so each instrument keeps its own pending button.
		get { return PlayerPrefs.GetInt(name+ID+"VideoLevelUpIndex", 0); }
		set { 
			PlayerPrefs.SetInt(name+ID+"VideoLevelUpIndex" ,value); 
		}
	}

	public float learnUpBuffAll;
	/// <summary>
	/// 今日视频免费提升等级按钮 总共show
	/// </summary>
	public int TodayShowFreeLevelUpOneTimes
	{
		// This and the next three counters use fixed keys, so all instruments share one count.
		get { return PlayerPrefs.GetInt("TodayShowFreeLevelUpOneTimes", 0); }
		set { PlayerPrefs.SetInt("TodayShowFreeLevelUpOneTimes" ,value); }
	}
	/// <summary>
	/// 今日视频+5提升等级按钮 总共show
	/// </summary>
	public int TodayShowVideoLevelUpTimes
	{
		get { return PlayerPrefs.GetInt("TodayShowVideoLevelUpTimes", 0); }
		set { PlayerPrefs.SetInt("TodayShowVideoLevelUpTimes" ,value); }
	}
	/// <summary>
	/// 免费提升等级按钮 总共show
	/// </summary>
	public int TotalShowFreeLevelUpButton
	{
		get { return PlayerPrefs.GetInt("TotalShowFreeLevelUpButton", 0); }
		set { PlayerPrefs.SetInt("TotalShowFreeLevelUpButton" ,value); }
	}
	/// <summary>
	/// 视频+5提升等级按钮 总共show
	/// </summary>
	public int TotalShowVideoLevelUpButton
	{
		get { return PlayerPrefs.GetInt("TotalShowVideoLevelUpButton", 0); }
		set { PlayerPrefs.SetInt("TotalShowVideoLevelUpButton" ,value); }
	}


	public NumberInfo orginAddMuscleValue;
	public NumberInfo orginCostMuscle;
	public int equipneedlv;
	public NumberInfo equipintadd;
	public NumberInfo costMuscle;

	private float buffValue;
	public float BuffValue {
		get { 
			return buffValue;
		}
		set {
			buffValue = value;
			UpdateInfo();
			PlayerPrefs.SetFloat(savePathBuff,buffValue);
		}
	}

	private float costLessValue;
	public float CostLessValue {
		get { 
			return costLessValue;
		}
		set {
			costLessValue = value;
			UpdateInfo();
			PlayerPrefs.SetFloat(savePathCost,costLessValue);
		}
	}
	
	
	public void UpdateInfo()
	{
		// Level 0 counts as 1 for the gain, so an instrument not yet bought still shows a nonzero
		// value. The cost uses the real level.
		var tempLevel = level;
		if(tempLevel == 0) {
			tempLevel = 1;
		}
		equipintadd = orginAddMuscleValue * BuffValue  * tempLevel;
		// Cost grows geometrically with level: power 1.1 at level 2 multiplies the base cost by
		// 1.21, and the result is then scaled by CostLessValue.
		costMuscle =orginCostMuscle * CostLessValue * Mathf.Pow(power,Level);
	}
}
