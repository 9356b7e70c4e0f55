/*
 * Picks one surname at random from a fixed list of twenty, each equally likely.
 */
using UnityEngine;

/// <summary>
/// Names for the local leaderboard's rivals.
/// </summary>
public class RandomName {

	static string[] Surnames = {
		"Smith", "Johnson", "Brown", "Taylor", "Miller", "Wilson", "Moore", "Clark", "Walker", "Hall",
		"Young", "King", "Wright", "Green", "Baker", "Adams", "Nelson", "Hill", "Carter", "Mitchell"
	};

	public static string GenerateSurname()
	{
		// The integer overload of Random.Range excludes its upper bound, so any index from 0 to
		// Length - 1 can come up.
		return Surnames[Random.Range(0, Surnames.Length)];
	}
}
