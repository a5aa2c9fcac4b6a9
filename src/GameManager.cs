/*
 * Scene-wide manager reached through the lazy Instance property. It shows the current target's hp
 * in an OnGUI label, spawns a new target from a prefab five seconds after CreateTargetObject
 * starts, and advances to the next level, wrapping to the first.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	private static GameManager _instance;
	
	public CheckHP targetHP;
	public GameObject targetObject;
	public Transform targetPos;
	
	Rect hpRect ;
	string hpString = "Target HP: ";
	
	public static GameManager Instance
	{
		get{
			if(_instance == null)
			{
				// Reuses a GameManager already in the scene; a new GameObject carrying one is
				// created only if none is found.
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
				if(_instance == null)
				{
					GameObject go = new GameObject("GameManager", typeof(GameManager));
					_instance = go.GetComponent<GameManager>();
				}
			}
			
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		hpRect = new Rect(10, 10, 100, 50);
	}
	
	public IEnumerator CreateTargetObject()
	{
		yield return new WaitForSeconds(5);
		// Replacing targetHP points the OnGUI label at the new target's hit points.
		targetHP = (Instantiate(targetObject, targetPos.position, Quaternion.identity) as GameObject).GetComponent<CheckHP>();
	}
	
	void OnGUI()
	{
		// Runs on every GUI event, so targetHP must be assigned.
		GUI.Label(hpRect, hpString + targetHP.hp.ToString());
	}
	
	public void LoadNextLevel()
	{
		// Example: with 3 levels and level 2 loaded, 3 == 2 + 1, so level 0 loads next.
		if(Application.levelCount == (Application.loadedLevel + 1))
			Application.LoadLevel(0);
		else
			Application.LoadLevel(Application.loadedLevel + 1);
	}
}
