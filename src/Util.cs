// Util lives in the global namespace; Utility names the same class for the files that write
// "using Util = Utility;" inside namespace ZenmeVo.
global using Utility = Util;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using ZenmeVo;

/// <summary>
/// The game's shared helpers: ranges and counters, bit flags, strings, arrays, random picks, the
/// scene's main objects and map loading. It is static because several members are extension
/// methods (n.Zfill(2), array.IsValidIndex(i), reader.ReadGuid() and others). This file holds the
/// helpers that touch no scene; Util.Scene.cs and Util.Game.cs hold the rest.
/// </summary>
public static partial class Util
{
	/* ______________________ 範囲・カウンタ ______________________ */

	/// <summary>
	/// Clamps to [min, max]. When the range is empty (max below min, e.g. 0..-1 for an empty list)
	/// min wins, so a page index clipped against an empty list becomes 0 rather than -1.
	/// </summary>
	public static int Clip(int v, int min, int max)
	{
		if (v > max) v = max;
		if (v < min) v = min;
		return v;
	}

	public static float Clip(float v, float min, float max)
	{
		if (v > max) v = max;
		if (v < min) v = min;
		return v;
	}

	/// <summary>
	/// Clamps each axis on its own.
	/// </summary>
	public static Vector3 Clip(Vector3 v, Vector3 min, Vector3 max)
	{
		return new Vector3(Clip(v.x, min.x, max.x), Clip(v.y, min.y, max.y), Clip(v.z, min.z, max.z));
	}

	public static void Clip(ref int v, int min, int max)
	{
		v = Clip(v, min, max);
	}

	public static int Inc(int v)
	{
		return v + 1;
	}

	/// <summary>
	/// Saturating add: the result stops at min or max instead of wrapping. The addend may be
	/// negative. Worked in long, so a total near int.MaxValue does not overflow.
	/// </summary>
	public static int Inc(int v, int min, int max, int addend = 1)
	{
		long n = (long)v + addend;
		if (n > max) n = max;
		if (n < min) n = min;
		return (int)n;
	}

	public static float Inc(float v, float min, float max, float addend = 1f)
	{
		return Clip(v + addend, min, max);
	}

	/// <summary>
	/// Plain v - 1 with no floor; callers stop at zero themselves.
	/// </summary>
	public static int Dec(int v)
	{
		return v - 1;
	}

	/// <summary>
	/// Saturating subtract, e.g. Dec(maxPage, 1, int.MaxValue) never goes below 1.
	/// </summary>
	public static int Dec(int v, int min, int max, int subtrahend = 1)
	{
		return Inc(v, min, max, -subtrahend);
	}

	/// <summary>
	/// Wrap-around step over 0..max: Incr(1, 1) gives 0, so Incr(mode, 1) toggles 0 and 1.
	/// </summary>
	public static int Incr(int v, int max)
	{
		return Incr(v, 0, max, 1);
	}

	/// <summary>
	/// Wrap-around step over [min, max]: past the last value it carries on from the first and
	/// below the first from the last. The step may be larger than the range or negative, so the
	/// wrap is a modulo over the range size: Incr(358, 0, 359, 3) gives 1, Incr(0, 0, 359, -1)
	/// gives 359. An empty range gives min.
	/// </summary>
	public static int Incr(int v, int min, int max, int step = 1)
	{
		long size = (long)max - min + 1;
		if (size <= 0)
		{
			return min;
		}
		long offset = ((long)v - min + step) % size;
		if (offset < 0)
		{
			offset += size;
		}
		return (int)(min + offset);
	}

	/// <summary>
	/// Mirror of Incr: below min it wraps round to max.
	/// </summary>
	public static int Decr(int v, int min, int max, int step = 1)
	{
		return Incr(v, min, max, -step);
	}

	/// <summary>
	/// Modulo whose result is always in [0, m), also for a negative a: Mod(-7, 16) is 9.
	/// </summary>
	public static int Mod(int a, int m)
	{
		int r = a % m;
		return r < 0 ? r + m : r;
	}

	public static float Mod(float a, float m)
	{
		float r = a % m;
		if (r < 0f)
		{
			r += m;
		}
		// -1e-9 % 1 + 1 rounds to exactly 1, which is outside [0, m).
		return r >= m ? 0f : r;
	}

	public static float Radian(float degree)
	{
		return degree * Mathf.Deg2Rad;
	}

	/// <summary>
	/// Rounds each component to a whole number, e.g. to snap a point onto a map cell.
	/// </summary>
	public static Vector3 Round(Vector3 v)
	{
		return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
	}

	/// <summary>
	/// Decimal digits of n without the sign; 0 has one digit.
	/// </summary>
	public static int CountDigits(int n)
	{
		long a = Math.Abs((long)n);
		int count = 1;
		while (a >= 10)
		{
			a /= 10;
			count++;
		}
		return count;
	}

	/// <summary>
	/// Digits least significant first: 305 gives 5, 0, 3. Yields nothing for 0, which the number
	/// images draw on their own.
	/// </summary>
	public static IEnumerable<int> EnumDigit(int n)
	{
		long a = Math.Abs((long)n);
		while (a > 0)
		{
			yield return (int)(a % 10);
			a /= 10;
		}
	}

	/* ______________________ ビットフラグ ______________________ */
	// bit is a 0-based bit index, not a mask.

	public static bool IsFlagOn(int flags, int bit)
	{
		return (flags & (1 << bit)) != 0;
	}

	public static int FlagOn(int flags, int bit)
	{
		return flags | (1 << bit);
	}

	public static int FlagOff(int flags, int bit)
	{
		return flags & ~(1 << bit);
	}

	/// <summary>
	/// Population count: 0b00110111 &amp; 0b1111 gives 3.
	/// </summary>
	public static int NumberOfSetBits(int v)
	{
		uint u = unchecked((uint)v);
		int count = 0;
		while (u != 0)
		{
			u &= u - 1;
			count++;
		}
		return count;
	}

	/// <summary>
	/// A mask with the listed bit indices set: { 4, 5 } gives 0b110000.
	/// </summary>
	public static int CreateFlag(int[] bits)
	{
		int flags = 0;
		if (bits == null)
		{
			return flags;
		}
		foreach (var bit in bits)
		{
			flags = FlagOn(flags, bit);
		}
		return flags;
	}

	/* ______________________ 文字列・色 ______________________ */

	/// <summary>
	/// Zero-padded decimal: 42.Zfill(6) is "000042". A minus sign counts toward the width, so
	/// -5.Zfill(3) is "-05".
	/// </summary>
	public static string Zfill(this int n, int width)
	{
		if (n < 0)
		{
			return "-" + (-(long)n).ToString(CultureInfo.InvariantCulture).PadLeft(width - 1, '0');
		}
		return n.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
	}

	/// <summary>
	/// The first n characters; a shorter string (or null) comes back unchanged.
	/// </summary>
	public static string TruncateLongString(string s, int n)
	{
		if (s == null || s.Length <= n)
		{
			return s;
		}
		return s.Substring(0, Math.Max(n, 0));
	}

	/// <summary>
	/// The last n characters; a shorter string (or null) comes back unchanged.
	/// </summary>
	public static string GetLast(string s, int n)
	{
		if (s == null || s.Length <= n)
		{
			return s;
		}
		return s.Substring(s.Length - Math.Max(n, 0));
	}

	private const string RandomStringCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

	/// <summary>
	/// Letters and digits drawn from the shared random, for test payloads.
	/// </summary>
	public static string GenerateRandomString(int length)
	{
		var sb = new StringBuilder(Math.Max(length, 0));
		for (int i = 0; i < length; i++)
		{
			sb.Append(RandomStringCharacters[RandomInt(RandomStringCharacters.Length - 1)]);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Two upper-case hex digits a byte, separated by spaces: "89 50 4E 47".
	/// </summary>
	public static string ByteArrayToHexString(byte[] bytes)
	{
		if (bytes == null)
		{
			return string.Empty;
		}
		return BitConverter.ToString(bytes).Replace('-', ' ');
	}

	/// <summary>
	/// Indented JSON of the fields the engine would serialize: public fields and
	/// [SerializeField] private ones, so the data rows, whose values sit in private serialized
	/// fields, show their values. Properties are left out.
	/// </summary>
	public static string ToJson(object o)
	{
		var settings = new JsonSerializerSettings
		{
			ContractResolver = SerializedFieldResolver.Instance,
			Formatting = Formatting.Indented,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};
		return JsonConvert.SerializeObject(o, settings);
	}

	private class SerializedFieldResolver : DefaultContractResolver
	{
		public static readonly SerializedFieldResolver Instance = new SerializedFieldResolver();

		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			var members = new List<MemberInfo>();
			for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Like the engine: no readonly or [NonSerialized] fields.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
					{
						members.Add(f);
					}
				}
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var property = base.CreateProperty(member, memberSerialization);
			property.Readable = true;
			return property;
		}
	}

	public static string CombinePaths(params string[] parts)
	{
		return Path.Combine(parts);
	}

	/// <summary>
	/// HTML colour: "#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA", the '#' optional. Anything else
	/// gives white.
	/// </summary>
	public static Color ToColor(this string hex)
	{
		if (hex == null)
		{
			return Color.white;
		}
		var s = hex.Trim().TrimStart('#');
		if (s.Length == 3 || s.Length == 4)
		{
			var sb = new StringBuilder();
			foreach (var c in s)
			{
				sb.Append(c).Append(c);
			}
			s = sb.ToString();
		}
		if (s.Length == 6)
		{
			s += "FF";
		}
		uint rgba;
		if (s.Length != 8 || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
		{
			return Color.white;
		}
		return GetColor((int)(rgba >> 24), (int)((rgba >> 16) & 0xFF), (int)((rgba >> 8) & 0xFF), (int)(rgba & 0xFF));
	}

	/// <summary>
	/// 0-255 channels to a Color.
	/// </summary>
	public static Color GetColor(int r, int g, int b, int a = 255)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/* ______________________ 配列 ______________________ */

	/// <summary>
	/// False for a null list or an index outside it, so callers can read optional entries
	/// without a separate null check. Works for arrays and lists.
	/// </summary>
	public static bool IsValidIndex<T>(this IList<T> list, int i)
	{
		return list != null && 0 <= i && i < list.Count;
	}

	public static bool IsValidIndex<T>(this T[,] a, int i0, int i1)
	{
		return a != null && 0 <= i0 && i0 < a.GetLength(0) && 0 <= i1 && i1 < a.GetLength(1);
	}

	public static bool IsNullOrEmpty<T>(ICollection<T> c)
	{
		return c == null || c.Count == 0;
	}

	/// <summary>
	/// The element at i when the array (which may be null) has it; otherwise default and false.
	/// </summary>
	public static bool TryGetValue<T>(this T[] a, int i, out T v)
	{
		if (a.IsValidIndex(i))
		{
			v = a[i];
			return true;
		}
		v = default(T);
		return false;
	}

	/// <summary>
	/// A flat map layer to a [w, h] grid whose first index is x: element x + y * w goes to
	/// [x, y], so each run of w values is one row of the map. Missing values (short or null
	/// array) stay default.
	/// </summary>
	public static T[,] ConvertMatrix<T>(this T[] flat, int w, int h)
	{
		w = Math.Max(w, 0);
		h = Math.Max(h, 0);
		var m = new T[w, h];
		if (flat == null)
		{
			return m;
		}
		for (int y = 0; y < h; y++)
		{
			for (int x = 0; x < w; x++)
			{
				int i = x + y * w;
				if (i >= flat.Length)
				{
					return m;
				}
				m[x, y] = flat[i];
			}
		}
		return m;
	}

	public static void Fill<T>(T[] a, T v)
	{
		if (a == null)
		{
			return;
		}
		for (int i = 0; i < a.Length; i++)
		{
			a[i] = v;
		}
	}

	public static void Fill<T>(T[,] a, T v)
	{
		if (a == null)
		{
			return;
		}
		for (int i = 0; i < a.GetLength(0); i++)
		{
			for (int j = 0; j < a.GetLength(1); j++)
			{
				a[i, j] = v;
			}
		}
	}

	/// <summary>
	/// Replaces every from with to, in place.
	/// </summary>
	public static void Replace<T>(T[,] a, T from, T to)
	{
		if (a == null)
		{
			return;
		}
		var comparer = EqualityComparer<T>.Default;
		for (int i = 0; i < a.GetLength(0); i++)
		{
			for (int j = 0; j < a.GetLength(1); j++)
			{
				if (comparer.Equals(a[i, j], from))
				{
					a[i, j] = to;
				}
			}
		}
	}

	public static int[,] CreateFilled2dArray(int value, int len0, int len1)
	{
		var a = new int[len0, len1];
		Fill(a, value);
		return a;
	}

	/// <summary>
	/// The longest length; a null array counts 0.
	/// </summary>
	public static int MaxLengthOfArrays(params int[][] arrays)
	{
		int max = 0;
		if (arrays == null)
		{
			return max;
		}
		foreach (var a in arrays)
		{
			if (a != null && max < a.Length)
			{
				max = a.Length;
			}
		}
		return max;
	}

	/// <summary>
	/// a[index] = value. With grow, a null or short array is first enlarged (new cells 0) so the
	/// index fits; without it an index outside the array changes nothing.
	/// </summary>
	public static void SetToArray(ref int[] a, int index, int value, bool grow)
	{
		if (index < 0)
		{
			return;
		}
		if (a == null || a.Length <= index)
		{
			if (!grow)
			{
				return;
			}
			var b = new int[index + 1];
			if (a != null)
			{
				Array.Copy(a, b, a.Length);
			}
			a = b;
		}
		a[index] = value;
	}

	/// <summary>
	/// A shuffled copy (Fisher-Yates on the shared random); the given array is left as it is, as
	/// callers shuffle arrays that other code keeps.
	/// </summary>
	public static T[] Shuffle<T>(T[] a)
	{
		if (a == null)
		{
			return null;
		}
		var r = (T[])a.Clone();
		for (int i = r.Length - 1; i > 0; i--)
		{
			int j = RandomInt(i);
			T tmp = r[i];
			r[i] = r[j];
			r[j] = tmp;
		}
		return r;
	}

	/// <summary>
	/// Splits total into parts proportional to ratios that add up to total exactly: (20, {1, 1})
	/// gives 10, 10; (20, {1, 2}) gives 6, 14. Rounding goes by the running total, so no part is
	/// off by more than one. Negative ratios count as 0; when every ratio is 0 all count alike.
	/// </summary>
	public static IEnumerable<int> SplitQuantityByRatio(int total, int[] ratios)
	{
		if (ratios == null || ratios.Length == 0)
		{
			yield break;
		}
		long sum = 0;
		foreach (var r in ratios)
		{
			sum += Math.Max(r, 0);
		}
		bool equal = sum <= 0;
		if (equal)
		{
			sum = ratios.Length;
		}
		long cumulative = 0;
		long given = 0;
		foreach (var r in ratios)
		{
			cumulative += equal ? 1 : Math.Max(r, 0);
			long upTo = total * cumulative / sum;
			yield return (int)(upTo - given);
			given = upTo;
		}
	}

	/* ______________________ 乱数 ______________________ */

	/// <summary>
	/// One Xorshift per key, made on first use and seeded from the clock. Key 1 is map generation
	/// only (MapCube draws everything from it and LoadMap reseeds it from a QR stage's seeds, so a
	/// stage rebuilds the same); key 0 serves the calls that pass no generator.
	/// </summary>
	private static readonly Dictionary<int, Xorshift> randoms = new Dictionary<int, Xorshift>();

	public static Xorshift GetRandom(int key)
	{
		Xorshift r;
		if (!randoms.TryGetValue(key, out r))
		{
			// Keys made in the same tick must still differ.
			r = new Xorshift((ulong)DateTime.Now.Ticks + (ulong)key * 0x9E3779B97F4A7C15UL);
			randoms[key] = r;
		}
		return r;
	}

	private static Xorshift DefaultRandom
	{
		get { return GetRandom(0); }
	}

	/// <summary>
	/// Any int, e.g. for a seed.
	/// </summary>
	public static int RandomInt()
	{
		return DefaultRandom.NextInt32();
	}

	/// <summary>
	/// 0..max inclusive.
	/// </summary>
	public static int RandomInt(int max)
	{
		return RandomInt(DefaultRandom, 0, max);
	}

	/// <summary>
	/// min..max inclusive.
	/// </summary>
	public static int RandomInt(int min, int max)
	{
		return RandomInt(DefaultRandom, min, max);
	}

	/// <summary>
	/// min..max inclusive, as Xorshift.NextInt draws it, but worked in long so a range as wide as
	/// int does not overflow. Reversed bounds are swapped.
	/// </summary>
	public static int RandomInt(Xorshift r, int min, int max)
	{
		if (max < min)
		{
			int tmp = min;
			min = max;
			max = tmp;
		}
		ulong size = (ulong)((long)max - min + 1);
		return (int)(min + (long)(r.NextUInt32() % size));
	}

	public static float RandomFloat(float min, float max)
	{
		return DefaultRandom.NextFloat(min, max);
	}

	public static bool RandomTrue()
	{
		return RandomTrue(DefaultRandom);
	}

	public static bool RandomTrue(Xorshift r)
	{
		return RandomInt(r, 0, 1) == 0;
	}

	public static bool RandomTrueByPercent(int percent)
	{
		return RandomTrueByPercent(DefaultRandom, percent);
	}

	/// <summary>
	/// True with percent % (0 never, 100 always).
	/// </summary>
	public static bool RandomTrueByPercent(Xorshift r, int percent)
	{
		return RandomInt(r, 0, 99) < percent;
	}

	public static T RandomChoice<T>(T[] a)
	{
		return RandomChoice(DefaultRandom, a);
	}

	/// <summary>
	/// A uniform pick; default for a null or empty array.
	/// </summary>
	public static T RandomChoice<T>(Xorshift r, T[] a)
	{
		if (a == null || a.Length == 0)
		{
			return default(T);
		}
		return a[RandomInt(r, 0, a.Length - 1)];
	}

	public static int WeightedChoice(int[] weights, int[] values)
	{
		return WeightedChoice(DefaultRandom, weights, values);
	}

	/// <summary>
	/// values[i] with probability weights[i] / (sum of weights); negative weights count 0. With
	/// no positive weight every value is equally likely.
	/// </summary>
	public static int WeightedChoice(Xorshift r, int[] weights, int[] values)
	{
		int count = Math.Min(weights == null ? 0 : weights.Length, values == null ? 0 : values.Length);
		long sum = 0;
		for (int i = 0; i < count; i++)
		{
			sum += Math.Max(weights[i], 0);
		}
		if (sum <= 0)
		{
			return RandomChoice(r, values);
		}
		long n = (long)(r.NextUInt32() % (ulong)sum);
		for (int i = 0; i < count; i++)
		{
			n -= Math.Max(weights[i], 0);
			if (n < 0)
			{
				return values[i];
			}
		}
		return values[count - 1];
	}

	/// <summary>
	/// count random non-negative ints that add up to total: the cuts between them are drawn
	/// uniformly in 0..total.
	/// </summary>
	public static int[] RandomWeights(Xorshift r, int total, int count)
	{
		if (count <= 0)
		{
			return new int[0];
		}
		var cuts = new int[count + 1];
		cuts[0] = 0;
		cuts[count] = total;
		for (int i = 1; i < count; i++)
		{
			cuts[i] = RandomInt(r, 0, total);
		}
		Array.Sort(cuts, 1, count - 1);
		var weights = new int[count];
		for (int i = 0; i < count; i++)
		{
			weights[i] = cuts[i + 1] - cuts[i];
		}
		return weights;
	}

	public static IEnumerable<int> EnumRandomWeights(Xorshift r, int total, int count)
	{
		return RandomWeights(r, total, count);
	}

	/// <summary>
	/// A uniform pick among the enum's declared members.
	/// </summary>
	public static T RandomEnumValue<T>() where T : struct
	{
		return RandomChoice((T[])Enum.GetValues(typeof(T)));
	}

	/* ______________________ サイズ計算 ______________________ */

	/// <summary>
	/// Scales w x h so that the longer side becomes max, keeping the ratio: 1024 x 512 with 256
	/// gives 256 x 128, 856 x 676 with 512 gives 512 x 404.3.
	/// </summary>
	public static Vector2 CalcSameRatioSizeByMax(float w, float h, int max)
	{
		float longer = Math.Max(w, h);
		if (longer <= 0f)
		{
			return Vector2.zero;
		}
		float scale = max / longer;
		return new Vector2(w * scale, h * scale);
	}

	/// <summary>
	/// The largest size with size's aspect that fits inside bounds.
	/// </summary>
	public static Vector2 CalcInscribedSize(Vector2 size, Vector2 bounds)
	{
		if (size.x <= 0f || size.y <= 0f)
		{
			return Vector2.zero;
		}
		float scale = Math.Min(bounds.x / size.x, bounds.y / size.y);
		return new Vector2(size.x * scale, size.y * scale);
	}

	/// <summary>
	/// A point distance away from center. angleUp turns about the up axis (0 = straight ahead
	/// along +z, 90 = +x) and angleForward raises the point above the ground plane (0 = level,
	/// 90 = overhead), both in degrees: the photo presets (30, 45) and (320, 45) look down at 45
	/// degrees from the front right and front left.
	/// </summary>
	public static Vector3 CalcAroundPos(Vector3 center, float angleUp, float angleForward, float distance)
	{
		float yaw = angleUp * Mathf.Deg2Rad;
		float pitch = angleForward * Mathf.Deg2Rad;
		float level = Mathf.Cos(pitch) * distance;
		return new Vector3(
			center.x + level * Mathf.Sin(yaw),
			center.y + Mathf.Sin(pitch) * distance,
			center.z + level * Mathf.Cos(yaw));
	}

	/// <summary>
	/// The direction of a screen-plane vector (x right, y up): each arrow owns a sector of the
	/// given width in degrees centred on its axis, the nearest axis winning where sectors
	/// overlap (width over 90). Outside every sector, or for a zero vector, Arrow.Unknown.
	/// </summary>
	public static Arrow GetVectorArrowDirection(Vector3 v, int angle = 90)
	{
		if (v.x == 0f && v.y == 0f)
		{
			return Arrow.Unknown;
		}
		float deg = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		Arrow arrow;
		float axis;
		if (45f <= deg && deg < 135f)
		{
			arrow = Arrow.Up;
			axis = 90f;
		}
		else if (-135f <= deg && deg < -45f)
		{
			arrow = Arrow.Down;
			axis = -90f;
		}
		else if (-45f <= deg && deg < 45f)
		{
			arrow = Arrow.Right;
			axis = 0f;
		}
		else
		{
			arrow = Arrow.Left;
			axis = deg < 0f ? -180f : 180f;
		}
		return Math.Abs(deg - axis) <= angle / 2f ? arrow : Arrow.Unknown;
	}

	/* ______________________ 拡張メソッド ______________________ */

	public static RectTransform AsRectTransform(this Transform t)
	{
		return t as RectTransform;
	}

	/// <summary>
	/// The length in lengthBytes bytes, then each value in valueBytes bytes, little-endian. A
	/// null array is written as empty. Values wider than valueBytes lose their upper bytes.
	/// </summary>
	public static void WriteIntArray(this BinaryWriter w, int[] a, int valueBytes, int lengthBytes)
	{
		int length = a == null ? 0 : a.Length;
		WriteSized(w, length, lengthBytes);
		for (int i = 0; i < length; i++)
		{
			WriteSized(w, a[i], valueBytes);
		}
	}

	/// <summary>
	/// Reads what WriteIntArray wrote. One- and two-byte values read back unsigned, four-byte
	/// ones as int. A length the rest of the stream cannot hold throws EndOfStreamException, as
	/// a cut-off stream does.
	/// </summary>
	public static int[] ReadArrayToIntArray(this BinaryReader r, int valueBytes, int lengthBytes)
	{
		long length = ReadSizedUnsigned(r, lengthBytes);
		CheckRemaining(r, length * valueBytes);
		var a = new int[length];
		for (long i = 0; i < length; i++)
		{
			a[i] = ReadSized(r, valueBytes);
		}
		return a;
	}

	/// <summary>
	/// The row count in lengthBytes bytes, then each row as WriteIntArray writes it.
	/// </summary>
	public static void WriteJaggedIntArray(this BinaryWriter w, int[][] a, int valueBytes, int lengthBytes)
	{
		int rows = a == null ? 0 : a.Length;
		WriteSized(w, rows, lengthBytes);
		for (int i = 0; i < rows; i++)
		{
			w.WriteIntArray(a[i], valueBytes, lengthBytes);
		}
	}

	public static int[][] ReadJaggedArrayToIntArray(this BinaryReader r, int valueBytes, int lengthBytes)
	{
		long rows = ReadSizedUnsigned(r, lengthBytes);
		// Every row takes at least its length prefix.
		CheckRemaining(r, rows * lengthBytes);
		var a = new int[rows][];
		for (long i = 0; i < rows; i++)
		{
			a[i] = r.ReadArrayToIntArray(valueBytes, lengthBytes);
		}
		return a;
	}

	public static void WriteGuid(this BinaryWriter w, Guid guid)
	{
		w.Write(guid.ToByteArray());
	}

	public static Guid ReadGuid(this BinaryReader r)
	{
		var bytes = r.ReadBytes(16);
		if (bytes.Length != 16)
		{
			throw new EndOfStreamException();
		}
		return new Guid(bytes);
	}

	public static void WriteBool(this BinaryWriter w, bool b)
	{
		w.Write((byte)(b ? 1 : 0));
	}

	public static bool ReadBool(this BinaryReader r)
	{
		return r.ReadByte() != 0;
	}

	private static void WriteSized(BinaryWriter w, int value, int bytes)
	{
		uint u = unchecked((uint)value);
		for (int i = 0; i < bytes; i++)
		{
			w.Write((byte)(i < 4 ? (u >> (8 * i)) & 0xFF : 0));
		}
	}

	private static long ReadSizedUnsigned(BinaryReader r, int bytes)
	{
		ulong u = 0;
		for (int i = 0; i < bytes; i++)
		{
			ulong b = r.ReadByte();
			if (i < 4)
			{
				u |= b << (8 * i);
			}
		}
		return (long)u;
	}

	private static int ReadSized(BinaryReader r, int bytes)
	{
		return unchecked((int)(uint)ReadSizedUnsigned(r, bytes));
	}

	private static void CheckRemaining(BinaryReader r, long needed)
	{
		var s = r.BaseStream;
		if (s.CanSeek && s.Length - s.Position < needed)
		{
			throw new EndOfStreamException();
		}
	}
}
