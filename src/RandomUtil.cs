/*
 * Yields an endless stream of randomly picked dictionary values, with repeats, so callers must
 * bound it, for example with Take.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RandomUtil
{
	public static IEnumerable<TValue> RandomValues<TKey, TValue>(IDictionary<TKey, TValue> dict)
	{
		var rand = new Random();
		var values = dict.Values.ToList();
		int size = dict.Count;
		while (true)
		{
			yield return values[rand.Next(size)];
		}
	}
}
