/*
 * Holds small generic helpers in Assets.Utility. UtilityExtension passes its calls on to them as
 * extension methods, and adds makeVector3z.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets
{
	/// <summary>
	/// どこからでも使う小さな関数集
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// valueをmin以上max以下に収める
		/// </summary>
		public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
		{
			// min is checked first, so Clamp(5, 0, 3) gives 3 and Clamp(-1, 0, 3) gives 0.
			if (value.CompareTo(min) < 0)
				return min;
			if (value.CompareTo(max) > 0)
				return max;
			return value;
		}

		/// <summary>
		/// valueがmin以上max以下か(両端を含む)
		/// </summary>
		public static bool IsBetween<T>(T value, T min, T max) where T : IComparable<T>
		{
			return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
		}

		/// <summary>
		/// keyが最小の要素。同じ値なら先のもの
		/// </summary>
		public static T MinBy<T, TKey>(IEnumerable<T> source, Func<T, TKey> key) where TKey : IComparable<TKey>
		{
			// Aggregate with no seed throws InvalidOperationException on an empty source. key is
			// called again on the current minimum at every step.
			return source.Aggregate((min, next) => key(next).CompareTo(key(min)) < 0 ? next : min);
		}

		/// <summary>
		/// シーンに生きているT型のオブジェクトすべて
		/// </summary>
		public static List<T> GetListObjectsOfType<T>() where T : UnityEngine.Object
		{
			// Gives a new List, so the caller can change it without affecting anything else.
			return UnityEngine.Object.FindObjectsOfType<T>().ToList();
		}
	}
}

/// <summary>
/// Assets.Utilityの拡張メソッド版。using Assets;なしで使えるようにグローバル名前空間に置く
/// </summary>
public static class UtilityExtension
{
	public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
	{
		return Assets.Utility.Clamp(value, min, max);
	}

	public static bool IsBetween<T>(this T value, T min, T max) where T : IComparable<T>
	{
		return Assets.Utility.IsBetween(value, min, max);
	}

	public static T MinBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key) where TKey : IComparable<TKey>
	{
		return Assets.Utility.MinBy(source, key);
	}

	/// <summary>
	/// zを与えてVector3にする
	/// </summary>
	public static Vector3 makeVector3z(this Vector2 vector, float z)
	{
		return new Vector3(vector.x, vector.y, z);
	}
}
