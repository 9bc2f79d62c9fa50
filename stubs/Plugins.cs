// Stand-ins for the code the scripts use from outside the project: the Boo.Lang and
// UnityEngine.SocialPlatforms namespaces (nothing of them is used), UnityScript's parseInt, the camera
// edge filter (an image effect that renders nothing here and holds its three amplifiers) and the AdMob
// ad service (keeps the last banner request, shows nothing).
using UnityEngine;

namespace Boo.Lang { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>The leading integer of the text, as JavaScript's parseInt; 0 where there is none.</summary>
		public static int parseInt(string value)
		{
			string s = value.Trim();
			int end = s.StartsWith("-") || s.StartsWith("+") ? 1 : 0;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			int n;
			return int.TryParse(s.Substring(0, end), out n) ? n : 0;
		}
	}
}

public class CameraFilterPack_Edge_Edge_filter : MonoBehaviour
{
	public static float ChangeRedAmplifier;
	public static float ChangeGreenAmplifier;
	public static float ChangeBlueAmplifier;
}

public class AdmobAd
{
	public enum BannerAdType { Banner }
	public enum AdLayout { BottomCenter }

	static AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() { return instance; }

	/// <summary>The last banner asked for, or null.</summary>
	public object[] LastBannerRequest;
	public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide) { LastBannerRequest = new object[] { type, layout, hide }; }
}
