/*
 * Declares a private static instance field; Start and Update have empty bodies.
 */
using UnityEngine;

public class LevelDataManager : MonoBehaviour
{
	private static LevelDataManager _instance;

	private void Start()
	{

	}

	private void Update()
	{

	}
}
