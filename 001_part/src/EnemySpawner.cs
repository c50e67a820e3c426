/*
 * Keeps a fixed set of enemies alive at named spawn points by respawning each one after a delay
 * once it is gone. Start creates enemies 1 to 8 at the scene objects named Enemy_Origin_pt1 to
 * pt8, and enemies 9 to 11 only when the loaded level index is 4. Every frame, Update checks each
 * instance reference; Unity's equality treats a destroyed object as null. When a reference is null
 * and its flag is set, Update schedules the matching TopEnemyInvoke method and clears the flag.
 * That method re-creates the enemy at the same point and sets the flag again, which closes the
 * cycle.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemySpawner : MonoBehaviour
{

	/// <summary>
	/// Every flag starts true so the first loss of each enemy can schedule a respawn. Values
	/// serialized in the inspector for these public fields replace these defaults when the
	/// component loads.
	/// </summary>
	public EnemySpawner()
	{
		startInsEnemy1 = true;
		startInsEnemy2 = true;
		startInsEnemy3 = true;
		startInsEnemy4 = true;
		startInsEnemy5 = true;
		startInsEnemy6 = true;
		startInsEnemy7 = true;
		startInsEnemy8 = true;
		startInsEnemy9 = true;
		startInsEnemy10 = true;
		startInsEnemy11 = true;
	}

	/// <summary>
	/// Prefab slots; slot N is always spawned at the scene object named Enemy_Origin_ptN.
	/// </summary>
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject enemy7;
	public GameObject enemy8;
	public GameObject enemy9;
	public GameObject enemy10;
	public GameObject enemy11;
	/// <summary>
	/// Live instance per slot, which reads as null before spawning and again after the object is
	/// destroyed.
	/// </summary>
	private GameObject enemyIns1;
	private GameObject enemyIns2;
	private GameObject enemyIns3;
	private GameObject enemyIns4;
	private GameObject enemyIns5;
	private GameObject enemyIns6;
	private GameObject enemyIns7;
	private GameObject enemyIns8;
	private GameObject enemyIns9;
	private GameObject enemyIns10;
	private GameObject enemyIns11;
	/// <summary>
	/// True means no respawn is pending for the slot; false from the moment Update schedules a
	/// respawn until the invoke method runs.
	/// </summary>
	public bool startInsEnemy1;
	public bool startInsEnemy2;
	public bool startInsEnemy3;
	public bool startInsEnemy4;
	public bool startInsEnemy5;
	public bool startInsEnemy6;
	public bool startInsEnemy7;
	public bool startInsEnemy8;
	public bool startInsEnemy9;
	public bool startInsEnemy10;
	public bool startInsEnemy11;

	public virtual void Start()
	{
		// Each origin name must exist in the scene, because a null result from Find would be
		// dereferenced here.
		enemyIns1 = (GameObject) GameObject.Instantiate(enemy1, GameObject.Find("Enemy_Origin_pt1").transform.position, UnityEngine.Quaternion.identity);
		enemyIns2 = (GameObject) GameObject.Instantiate(enemy2, GameObject.Find("Enemy_Origin_pt2").transform.position, UnityEngine.Quaternion.identity);
		enemyIns3 = (GameObject) GameObject.Instantiate(enemy3, GameObject.Find("Enemy_Origin_pt3").transform.position, UnityEngine.Quaternion.identity);
		enemyIns4 = (GameObject) GameObject.Instantiate(enemy4, GameObject.Find("Enemy_Origin_pt4").transform.position, UnityEngine.Quaternion.identity);
		enemyIns5 = (GameObject) GameObject.Instantiate(enemy5, GameObject.Find("Enemy_Origin_pt5").transform.position, UnityEngine.Quaternion.identity);
		enemyIns6 = (GameObject) GameObject.Instantiate(enemy6, GameObject.Find("Enemy_Origin_pt6").transform.position, UnityEngine.Quaternion.identity);
		enemyIns7 = (GameObject) GameObject.Instantiate(enemy7, GameObject.Find("Enemy_Origin_pt7").transform.position, UnityEngine.Quaternion.identity);
		enemyIns8 = (GameObject) GameObject.Instantiate(enemy8, GameObject.Find("Enemy_Origin_pt8").transform.position, UnityEngine.Quaternion.identity);
		// Slots 9 to 11 are used only on level index 4; on other levels their prefabs and origin
		// points are never read.
		if (Application.loadedLevel == 4)
		{
			enemyIns9 = (GameObject) GameObject.Instantiate(enemy9, GameObject.Find("Enemy_Origin_pt9").transform.position, UnityEngine.Quaternion.identity);
			enemyIns10 = (GameObject) GameObject.Instantiate(enemy10, GameObject.Find("Enemy_Origin_pt10").transform.position, UnityEngine.Quaternion.identity);
			enemyIns11 = (GameObject) GameObject.Instantiate(enemy11, GameObject.Find("Enemy_Origin_pt11").transform.position, UnityEngine.Quaternion.identity);
		}
	}

	public virtual void Update()
	{
		// Example: if enemy 1 is destroyed at time t, the next frame schedules TopEnemyInvoke1 for
		// t plus 4 seconds and clears the flag, so later frames do not queue it again. Delays
		// differ per slot: 4, 15, 6, 4, 9, 4, 4, 4, then 5, 4 and 6.
		if (enemyIns1 == null && startInsEnemy1)
		{
			Invoke("TopEnemyInvoke1", 4f);
			startInsEnemy1 = false;
		}
		if (enemyIns2 == null && startInsEnemy2)
		{
			Invoke("TopEnemyInvoke2", 15f);
			startInsEnemy2 = false;
		}
		if (enemyIns3 == null && startInsEnemy3)
		{
			Invoke("TopEnemyInvoke3", 6f);
			startInsEnemy3 = false;
		}
		if (enemyIns4 == null && startInsEnemy4)
		{
			Invoke("TopEnemyInvoke4", 4f);
			startInsEnemy4 = false;
		}
		if (enemyIns5 == null && startInsEnemy5)
		{
			Invoke("TopEnemyInvoke5", 9f);
			startInsEnemy5 = false;
		}
		if (enemyIns6 == null && startInsEnemy6)
		{
			Invoke("TopEnemyInvoke6", 4f);
			startInsEnemy6 = false;
		}
		if (enemyIns7 == null && startInsEnemy7)
		{
			Invoke("TopEnemyInvoke7", 4f);
			startInsEnemy7 = false;
		}
		if (enemyIns8 == null && startInsEnemy8)
		{
			Invoke("TopEnemyInvoke8", 4f);
			startInsEnemy8 = false;
		}
		// This repeats Start's level check. On other levels enemyIns9 to 11 stay null, so without
		// it those enemies would still be spawned after their delay.
		if (Application.loadedLevel == 4)
		{
			if (enemyIns9 == null && startInsEnemy9)
			{
				Invoke("TopEnemyInvoke9", 5f);
				startInsEnemy9 = false;
			}
			if (enemyIns10 == null && startInsEnemy10)
			{
				Invoke("TopEnemyInvoke10", 4f);
				startInsEnemy10 = false;
			}
			if (enemyIns11 == null && startInsEnemy11)
			{
				Invoke("TopEnemyInvoke11", 6f);
				startInsEnemy11 = false;
			}
		}
	}

	/// <summary>
	/// Invoke finds these methods by their name strings in Update, so renaming one silently stops
	/// its respawn.
	/// </summary>
	public virtual void TopEnemyInvoke1()
	{
		enemyIns1 = (GameObject) GameObject.Instantiate(enemy1, GameObject.Find("Enemy_Origin_pt1").transform.position, UnityEngine.Quaternion.identity);
		// Setting the flag again lets Update schedule the next respawn after this new instance is
		// destroyed.
		startInsEnemy1 = true;
	}

	public virtual void TopEnemyInvoke2()
	{
		enemyIns2 = (GameObject) GameObject.Instantiate(enemy2, GameObject.Find("Enemy_Origin_pt2").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy2 = true;
	}

	public virtual void TopEnemyInvoke3()
	{
		enemyIns3 = (GameObject) GameObject.Instantiate(enemy3, GameObject.Find("Enemy_Origin_pt3").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy3 = true;
	}

	public virtual void TopEnemyInvoke4()
	{
		enemyIns4 = (GameObject) GameObject.Instantiate(enemy4, GameObject.Find("Enemy_Origin_pt4").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy4 = true;
	}

	public virtual void TopEnemyInvoke5()
	{
		enemyIns5 = (GameObject) GameObject.Instantiate(enemy5, GameObject.Find("Enemy_Origin_pt5").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy5 = true;
	}

	public virtual void TopEnemyInvoke6()
	{
		enemyIns6 = (GameObject) GameObject.Instantiate(enemy6, GameObject.Find("Enemy_Origin_pt6").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy6 = true;
	}

	public virtual void TopEnemyInvoke7()
	{
		enemyIns7 = (GameObject) GameObject.Instantiate(enemy7, GameObject.Find("Enemy_Origin_pt7").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy7 = true;
	}

	public virtual void TopEnemyInvoke8()
	{
		enemyIns8 = (GameObject) GameObject.Instantiate(enemy8, GameObject.Find("Enemy_Origin_pt8").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy8 = true;
	}

	public virtual void TopEnemyInvoke9()
	{
		enemyIns9 = (GameObject) GameObject.Instantiate(enemy9, GameObject.Find("Enemy_Origin_pt9").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy9 = true;
	}

	public virtual void TopEnemyInvoke10()
	{
		enemyIns10 = (GameObject) GameObject.Instantiate(enemy10, GameObject.Find("Enemy_Origin_pt10").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy10 = true;
	}

	public virtual void TopEnemyInvoke11()
	{
		enemyIns11 = (GameObject) GameObject.Instantiate(enemy11, GameObject.Find("Enemy_Origin_pt11").transform.position, UnityEngine.Quaternion.identity);
		startInsEnemy11 = true;
	}
}
