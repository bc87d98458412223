using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value with its weight in a weighted random pick.
/// </summary>
public class ProportionValue<T>
{
	public double Proportion { get; set; }
	public T Value { get; set; }
}

public static class ProportionValue
{
	public static ProportionValue<T> Create<T>(double proportion, T value)
	{
		return new ProportionValue<T> { Proportion = proportion, Value = value };
	}

	/// <summary>
	/// Picks one value, each with a chance of its proportion over the sum of all proportions.
	/// </summary>
	public static T ChooseByRandom<T>(this IEnumerable<ProportionValue<T>> collection)
	{
		double total = 0;
		T last = default(T);
		foreach (ProportionValue<T> item in collection)
		{
			total += item.Proportion;
			last = item.Value;
		}
		double roll = Random.value * total;
		foreach (ProportionValue<T> item in collection)
		{
			if (roll < item.Proportion)
			{
				return item.Value;
			}
			roll -= item.Proportion;
		}
		return last;
	}
}
