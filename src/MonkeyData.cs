/*
 * Plain data classes for request bodies. PostUserInfo can also save itself as JSON in PlayerPrefs
 * under a fixed key and load itself back.
 */
using LitJson;
using ThirdInnerSdk;
using UI;
using UnityEngine;

public class PostRedrawInfo {
	public int version;
	public string payNumber;		//收款账号
	public string phoneNumber;		//收款电话
	public string name;		//收款姓名
}

public class PostRewardInfo {
	public int version;
	public string lang;		//系统语言
}

public class PostUserInfo  {
	public string location;		//定位
	public string macAddress;		//MAC地址
	public string uuid;		//IMEI
	public string advertisingId;		//谷歌广告ID
	public int product;		//游戏产品ID
	public int version;		//游戏启动器版本
	public string channel;		//下载渠道

	public void SaveData() {
		PlayerPrefs.SetString("KEY_POSTUSERINFO", JsonMapper.ToJson(this));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns null when nothing has been saved or when an empty string was stored; otherwise it
	/// parses the saved JSON.
	/// </summary>
	public static PostUserInfo ReadData() {
		string ppv = PlayerPrefs.GetString("KEY_POSTUSERINFO", "");
		if(!string.IsNullOrEmpty(ppv)) {
			return JsonMapper.ToObject<PostUserInfo>(ppv);
		}
		return null;
	}
}
