/*
 * Spawns a bomber at a fixed position while the game manager reports playing. Spawns come at most
 * once every timeBetweenPlanes seconds, and only while the manager's shared plane count is below
 * maxwaveplanes. Each spawn raises that count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class planemanager : MonoBehaviour
{
	public GameObject bomber;

	private int clockTimeleft;
	private int clockStarttime;
	private int tick;
	public int numplanes;
	private int wave = 1;
	public int waveplanes;
	private int maxwaveplanes = 1;
	private float timeBetweenPlanes = 15;
	private float timeBetweenWaves = 25;

	private GameObject gameman;
	private gamemanager gm;
	
	public virtual void Start()
	{
		gameman = GameObject.Find("GameManager");
		gm = (gamemanager) gameman.GetComponent("gamemanager");

		waveplanes = 0;
		
		clockStarttime = (int)Time.time;
	}
	
	public virtual void Update()
	{
		// While playing, a bomber every timeBetweenPlanes seconds while fewer than maxwaveplanes are alive.
		if (gm.gamestate != "playing" || gm.numplanes >= maxwaveplanes || Time.time < clockStarttime + timeBetweenPlanes)
			return;
		// The time is truncated to whole seconds: with 15 seconds between planes, a spawn at 20.7
		// s allows the next one at 35 s.
		clockStarttime = (int)Time.time;
		gm.numplanes++;
		makeBomber();
	}

	public virtual void makeBomber()
	{
		Object.Instantiate(bomber, new Vector3(400, 100, 760), Quaternion.identity);
	}
	
	public virtual bool rchance(int thechance)
	{
		return Random.Range(1, 1000) >= thechance;
	}
	
	public virtual IEnumerator waiter()
	{
		int secs = Random.Range(3, 6);
		yield return new WaitForSeconds(secs);
	}
}
