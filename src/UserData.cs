/*
 * Plain data holder for a player's name, score, rank and id.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;

public class UserData {
	public string name;
	public int score;
	public int rank;
	public string id;
}
