/*
 * Keeps one Respawner alive across scene reloads through the static created flag: the copy in a
 * reloaded scene destroys itself in Awake. Each frame the live one records the furthest checkpoint
 * passed. When the avenger is dead and R is pressed, it fades the screen, reloads the scene and
 * then moves the new avenger to that checkpoint. Discreation clears the flag so that a later scene
 * starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using System.Collections;

public class Respawner : MonoBehaviour
{
	[SerializeField, Tooltip("復帰地点リスト")]
	private Vector3[] _respawnPoint;
	private Vector3[] RespawnPoint { get { return _respawnPoint; } }

	[Tooltip("現在シーン番号")]
	[SerializeField]
	private int _stageNumber;
	private int StageNumber { get { return _stageNumber; } }

	private bool darkend;
	private bool needRespawn;
	private int respawnPointNumber;

	private GameObject avenger;
	static bool created = false;

	private void Awake()
	{
		if (!created)
		{
			DontDestroyOnLoad(this);
			created = true;
			// When the key is missing, PlayerPrefs.GetInt returns 0, so the first run stores
			// max(StageNumber, 0); a stored -1 stays -1.
			if (PlayerPrefs.GetInt("clearedStage") > -1)
			{
				PlayerPrefs.SetInt("clearedStage", Math.Max(StageNumber, PlayerPrefs.GetInt("clearedStage")));
			}
			else
			{
				PlayerPrefs.SetInt("clearedStage", -1);
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void Discreation()
	{
		respawnPointNumber = 0;
		created = false;
		Destroy(gameObject);
	}

	void Start()
	{
		avenger = GameObject.Find("Avenger");
		needRespawn = false;
	}

	void Update()
	{
		if (needRespawn)
		{
			avenger = GameObject.Find("Avenger");
			avenger.GetComponent<Avenger>().Respawn(RespawnPoint[respawnPointNumber]);
			needRespawn = false;
		}
		// Keeps the highest index whose x is left of the avenger; it never goes down, so the
		// points are expected in increasing x.
		for (int i = 0; i < RespawnPoint.Length; i++)
		{
			if (RespawnPoint[i].x < avenger.transform.position.x)
			{
				respawnPointNumber = Mathf.Max(respawnPointNumber, i);
			}
		}
		if (avenger.GetComponent<Avenger>().IsDead && Input.GetKeyDown(KeyCode.R) && !darkend)
		{
			StartCoroutine(RespawnCoroutine());
		}
	}

	private IEnumerator RespawnCoroutine()
	{
		darkend = true;
		var dim = GameObject.Find("Dim");
		// Fades the Dim image from alpha 0 to 29/30 over 30 frames; darkend blocks a second R
		// press during the fade.
		for (int i = 0; i < 30; i++)
		{
			dim.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f * i / 30f);
			yield return null;
		}
		// Set before the reload so the next Update, after loading, finds the new Avenger and moves
		// it.
		needRespawn = true;
		Application.LoadLevel(Application.loadedLevelName);
		darkend = false;
	}
}
