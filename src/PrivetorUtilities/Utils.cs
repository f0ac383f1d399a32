/*
 * Static helpers with no state but the shared Unix epoch field. The time helpers count whole
 * seconds from that epoch in UTC, and the span formatters clamp negative input to zero. The rest
 * set NGUI labels and textures, bind button clicks, clear a transform's children, hash strings and
 * return the persistent data path.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace PrivetorUtilities
{
	/// <summary>
	/// Shared helpers: Unix time, time spans as text, labels, textures, buttons, paths and hashes.
	/// </summary>
	public static class Utils
	{
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static int ToUnixTime(DateTime time)
		{
			// Converting to UTC first makes local and UTC DateTime values give the same count; the
			// cast drops fractional seconds.
			return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
		}

		public static long getUnixTime_UTC_NOW()
		{
			return (long)(DateTime.UtcNow - Epoch).TotalSeconds;
		}

		public static string UnixTimeToString(long timestamp)
		{
			// The timestamp is read as UTC seconds and shown in the device's local time zone.
			return Epoch.AddSeconds(timestamp).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
		}

		/// <summary>Seconds as "H:MM:SS".</summary>
		public static string ts2HMS(int seconds)
		{
			// Hours are neither capped at 24 nor padded: 90061 seconds (1 day, 1 h, 1 min, 1 s)
			// give TotalHours 25 and "25:01:01", and negatives give "0:00:00".
			TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, seconds));
			return string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
		}

		/// <summary>Seconds as "Dd Hh Mm".</summary>
		public static string ts2DHM(long seconds)
		{
			TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, seconds));
			// Seconds are dropped, not rounded: 90061 gives "1d 1h 1m".
			return string.Format("{0}d {1}h {2}m", t.Days, t.Hours, t.Minutes);
		}

		/// <summary>A countdown as "HH:MM:SS", with the days in front ("Nd HH:MM:SS") when withDays is set.</summary>
		public static string FormatDowncount(int seconds, bool withDays)
		{
			TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, seconds));
			// With withDays set, 90061 seconds give "1d 01:01:01" here; under a day, or without
			// withDays, the last line gives total hours padded to two digits, e.g. "25:01:01".
			if (withDays && t.Days > 0)
			{
				return string.Format("{0}d {1:00}:{2:00}:{3:00}", t.Days, t.Hours, t.Minutes, t.Seconds);
			}
			return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
		}

		public static string IntArrayToStr(IEnumerable<int> values)
		{
			// An empty sequence gives an empty string; {1, 2, 3} gives "1,2,3".
			return string.Join(",", values);
		}

		public static string GetMd5Hash(MD5 md5, string input)
		{
			StringBuilder sb = new StringBuilder();
			// The input is hashed as UTF-8 and each byte written as two lowercase hex digits, so
			// the MD5 digest always gives 32 characters; the caller supplies the MD5 instance.
			foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		public static string GetMobileDeviceDocumentsPath()
		{
			return Application.persistentDataPath;
		}

		public static void SetLabel(UILabel label, object value)
		{
			// A null value clears the label instead of throwing.
			label.text = value == null ? string.Empty : value.ToString();
		}

		public static void SetTexture(UITexture texture, string path, bool pixelPerfect, bool currLanguage)
		{
			// currLanguage only picks which TextureManager lookup supplies the texture; both get
			// the same path.
			TextureHelper.SetTexture(texture, currLanguage ? TextureManager.Instance.GetTextureCurrLanguage(path) : TextureManager.Instance.GetTexture(path));
			if (pixelPerfect)
			{
				texture.MakePixelPerfect();
			}
		}

		public static void BindButtonClickEvent(GameObject button, string functionName, GameObject target)
		{
			UIButtonMessage message = button.GetComponent<UIButtonMessage>();
			// Reusing an existing UIButtonMessage makes a repeat call rebind the one component
			// instead of adding another.
			if (message == null)
			{
				message = button.AddComponent<UIButtonMessage>();
			}
			message.target = target;
			message.functionName = functionName;
			message.trigger = UIButtonMessage.Trigger.OnClick;
		}

		public static void clearAllChild(Transform parent)
		{
			foreach (Transform child in parent)
			{
				// Object.Destroy takes effect at the end of the frame, so the children still
				// exist, and are still counted, until then.
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
	}
}
