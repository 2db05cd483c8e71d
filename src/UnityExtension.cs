/*
 * Extension helpers for scene objects: getting or adding components, walking up to a parent
 * component or down to a named child, and toggling active state only when needed. They also join
 * lists by object name and turn config strings into enums and today's clock times. All are
 * stateless. The tree searches read the live Transform hierarchy on every call, so their cost
 * grows with hierarchy size.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Linq;

public static class UnityExtension
{
	public static RectTransform rectTransform(this Component cp)
	{
		// Returns null for a component whose transform is a plain Transform rather than a
		// RectTransform.
		return cp.transform as RectTransform;
	}

	/// <summary>
	/// Gets the or add component.
	/// </summary>
	/// <returns>The or add component.</returns>
	/// <param name="gameObject">Game object.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
	{
		T item = gameObject.GetComponent<T>();
		// The component is added only when none exists, so repeated calls return the same instance
		// instead of stacking duplicates.
		if (item == null)
		{
			item = gameObject.AddComponent<T>();
		}

		return item;
	}

	/// <summary>
	/// Gets the or add component.
	/// </summary>
	/// <returns>The or add component.</returns>
	/// <param name="transform">Transform.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T GetOrAddComponent<T>(this Transform transform) where T : Component
	{
		return transform.gameObject.GetOrAddComponent<T>();
	}

	/// <summary>
	/// Finds the parent component.
	/// </summary>
	/// <returns>The parent component.</returns>
	/// <param name="transform">Transform.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T FindParentComponent<T>(this Transform transform) where T : Component
	{
                // Checks the transform itself before its ancestors and recurses up to the root.
                // Returns null when no level has T.
                T componentT = transform.GetComponent<T>();
                if (componentT)
                {
                        return componentT;
                }

                if (transform.parent)
                {
                        return transform.parent.FindParentComponent<T>();
                }

                return default(T);
	}

	/// <summary>
	/// Finds the child.
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="tr">Tr.</param>
	/// <param name="childName">Child name.</param>
	public static Transform FindChild(this Transform tr, string childName)
	{
		// Depth-first search that never checks tr itself. Each child is compared by exact name,
		// and a non-matching child's subtree is searched before its next sibling, so the first
		// match in that order wins.
		for (int i = 0; i < tr.childCount; i++)
		{
			if (tr.GetChild(i).name == childName)
			{
				Transform child = tr.GetChild(i);
				if (child != null)
				{
					return child;
				}
			}
			else
			{
				Transform child = FindChild(tr.GetChild(i), childName);
				if (child != null)
				{
					return child;
				}
			}
		}

		return null;
	}

	public static T FindChildComponent<T>(this Transform tr, string childName)
	{
		Transform child = FindChild(tr, childName);
		// The named child must exist, because a null result from FindChild makes this call throw.
		return child.GetComponent<T>();
	}

	/// <summary>
	/// Sets the self active. if gameObject.activeSelf != active, then gameObject.SetActive(active)
	/// </summary>
	public static void SetSelfActive(this GameObject go, bool active)
	{
		// Compares activeSelf, the object's own flag, so an object that is inactive only through
		// its parent is left alone when active is true.
		if (go.activeSelf != active)
		{
			go.SetActive(active);
		}
	}

	/// <summary>
	/// Join the specified split char.
	/// </summary>
	/// <returns>The join.</returns>
	/// <param name="list">List.</param>
	/// <param name="split">Split.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static string Join<T>(this List<T> list, string split)
	{
		StringBuilder builder = new StringBuilder();
                // count tracks the position, so the separator is written only between items.
                int count = 0;
		foreach (T t in list)
		{
                        // Unity objects contribute their name instead of ToString, so a list of
                        // GameObjects reads like "Player,Enemy". Other items go through
                        // Append(object).
                        var gameobj = t as UnityEngine.Object;
                        if (gameobj != null)
                        {
                                string name = gameobj.name;
                                builder.Append(name);
                                if (count < list.Count - 1)
                                {
                                        builder.Append(split);
                                }
                        }
                        else
                        {
                                builder.Append(t);
                                if (count < list.Count - 1)
                                {
                                        builder.Append(split);
                                }
                        }

                        count++;
                }

		return builder.ToString();
	}

	/// <summary>
	/// eg. "Left".ToEnum<Direction>();
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T ToEnum<T>(this string str)
	{
		try
		{
            // Enum.Parse is case-sensitive and also accepts numeric strings. Unknown names and
            // null fall to default(T), the enum's zero value.
            return (T)Enum.Parse(typeof (T), str);
        }
        catch (Exception)
		{
            			return default(T);
        }
	}

	public static DateTime ConfigStringToDateTime(this string timeStr)
	{
		DateTime startTime = DateTime.Today;
		// Expects "hour:minute:second" with ASCII or full-width colons and returns that time on
		// today's local date, so "8:30:00" gives today at 08:30:00. Fewer than three parts, or
		// out-of-range values, throw.
		string[] split = timeStr.Split(new char[2] { ':', '：' }, StringSplitOptions.RemoveEmptyEntries);
		int hour = System.Convert.ToInt32(split[0]);
		int min = System.Convert.ToInt32(split[1]);
		int second = System.Convert.ToInt32(split[2]);
		startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, hour, min, second);
		return startTime;
	}

	/// <summary>
	/// This overload is not an extension method and is called as UnityExtension.Format.
	/// </summary>
	public static string Format(string format, object arg0)
	{
		return GameUtil.Format(format, arg0);
	}
        public static string Format(this string format, params object[] args)
        {
                return GameUtil.Format(format, args);
        }
}
