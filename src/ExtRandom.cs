using UnityEngine;

/// <summary>
/// Random helpers over UnityEngine.Random: pick one element, shuffle an array, roll a chance.
/// </summary>
public static class ExtRandom<T>
{
	public static T Choice(T[] array)
	{
		return array[Random.Range(0, array.Length)];
	}

	/// <summary>
	/// Shuffles the array in place (Fisher-Yates) and returns it.
	/// </summary>
	public static T[] Shuffle(T[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
		return array;
	}

	/// <summary>
	/// True with probability n / space: Chance(1, 1000) is one in a thousand.
	/// </summary>
	public static bool Chance(int n, int space)
	{
		return Random.Range(0, space) < n;
	}
}
