// The start: does Unity's part for one level. It builds the scene that the game's scripts expect, taps a
// group, lets the dragon fall to the floor and runs past the status check; the tests build levels with Level.
using System;
using DragonRescue3D;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Level
{
	/// <summary>
	/// Loads level index and builds it from rows drawn top first: a letter is a block tagged with it,
	/// D a dragon, . nothing; cells lie one unit apart above the Floor at y = 0.
	/// </summary>
	public static GamePlayManager Build(int index, params string[] rows)
	{
		Application.LoadLevel(index);
		new GameObject("CmBillingInitialize").AddComponent<CmBillingInitialize>();

		EndLvlMsg msg = Engine.Prefab("EndLvlMsg").AddComponent<EndLvlMsg>();
		msg.gameObject.AddComponent<TextMesh>();
		msg.gameObject.AddComponent<AudioSource>();
		msg.NextLevelBtn = Engine.Prefab("Next");
		msg.RestartLevelBtn = Engine.Prefab("Restart");
		msg._levelComplete = new AudioClip { name = "complete" };
		msg._levelFailed = new AudioClip { name = "failed" };

		GameObject managerObject = new GameObject("GamePlayManager");
		managerObject.AddComponent<AudioSource>();
		GamePlayManager manager = managerObject.AddComponent<GamePlayManager>();
		manager._msgPrefab = msg;
		manager._backgroundMusic = new AudioClip { name = "music" };

		new GameObject("ScoreBoard").AddComponent<TextMesh>().gameObject.AddComponent<ScoreBoard>();
		GameObject floor = new GameObject("Floor");
		floor.tag = "Floor";
		floor.transform.localScale = new Vector3(100, 1, 1);

		GameObject pop = Engine.Prefab("Pop");
		pop.tag = "Pop";
		GameObject blockScore = Engine.Prefab("BlockScore");
		blockScore.AddComponent<ScoreAddition>()._points = 10;
		GameObject saved = Engine.Prefab("Saved");
		saved.AddComponent<DragonSavedEffect>();
		GameObject dragonScore = Engine.Prefab("DragonScore");
		dragonScore.AddComponent<ScoreAddition>()._points = 100;

		for (int row = 0; row < rows.Length; row++)
		{
			for (int x = 0; x < rows[row].Length; x++)
			{
				char cell = rows[row][x];
				if (cell == '.')
				{
					continue;
				}
				int y = rows.Length - row;
				GameObject gridObject = new GameObject(x + "," + y);
				gridObject.transform.position = new Vector3(x, y, 0);
				gridObject.tag = cell.ToString();
				if (cell == 'D')
				{
					Dragon dragon = gridObject.AddComponent<Dragon>();
					dragon._savedEffectPrefab = saved;
					dragon._scoreAdditionPrefab = dragonScore;
				}
				else
				{
					gridObject.AddComponent<Rigidbody>();
					DestructibleBlock block = gridObject.AddComponent<DestructibleBlock>();
					block._popPrefab = pop;
					block._scoreAdditionPrefab = blockScore;
				}
			}
		}
		return manager;
	}

	public static void Run(float seconds)
	{
		for (int frame = 0; frame < seconds * 10; frame++)
		{
			Engine.Frame(0.1f);
		}
	}
}

public static class Program
{
	public static void Main()
	{
		Level.Build(1, "D..", "RBB", "RRB");
		Level.Run(1);
		int blocks = Object.FindObjectsOfType(typeof(DestructibleBlock)).Length;
		GameObject.Find("0,1").SendMessage("OnMouseDown");
		Level.Run(1);
		Console.WriteLine("Tapped the R block at 0,1: {0} of {1} blocks cleared; score {2}", blocks - Object.FindObjectsOfType(typeof(DestructibleBlock)).Length, blocks, Score());

		Dragon dragon = Object.FindObjectOfType(typeof(Dragon)) as Dragon;
		dragon.transform.position = new Vector3(0, 1, 0);
		Console.WriteLine("The dragon falls to the floor; stranded: {0}", dragon.IsStranded);
		dragon.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Floor")));
		Level.Run(5);
		Console.WriteLine("Dragons left: {0}; score {1}", Object.FindObjectsOfType(typeof(Dragon)).Length, Score());
		Console.WriteLine((Object.FindObjectOfType(typeof(EndLvlMsg)) as EndLvlMsg).GetComponent<TextMesh>().text);
		Console.WriteLine("Level 2 unlocked: {0}", GameData.Instance.isUnlock(2));
	}

	static string Score()
	{
		return (Object.FindObjectOfType(typeof(ScoreBoard)) as ScoreBoard).GetComponent<TextMesh>().text;
	}
}
