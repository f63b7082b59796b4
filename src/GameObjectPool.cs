using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pool of copies of one prefab. Spawn hands out an inactive copy made active (or a new one while
/// fewer than max exist; initialize is called on each new copy); Unspawn deactivates it for reuse.
/// </summary>
public class GameObjectPool
{
	public delegate void InitializationFunction (GameObject target);

	private GameObject prefab;
	private int max;
	private InitializationFunction initialize;
	private bool setActiveRecursively;
	private List<GameObject> all = new List<GameObject>();
	private Stack<GameObject> available = new Stack<GameObject>();

	public GameObjectPool (GameObject prefab, int max, InitializationFunction initialize, bool setActiveRecursively)
	{
		this.prefab = prefab;
		this.max = max;
		this.initialize = initialize;
		this.setActiveRecursively = setActiveRecursively;
	}

	/// <summary>Makes n copies up front, inactive, up to max.</summary>
	public void PrePopulate (int n)
	{
		for (int i = 0; i < n && all.Count < max; i++)
		{
			GameObject go = Make();
			SetActive(go, false);
			available.Push(go);
		}
	}

	/// <summary>An active copy at position and rotation, or null when all max copies are out.</summary>
	public GameObject Spawn (Vector3 position, Quaternion rotation)
	{
		GameObject go = null;
		while (available.Count > 0 && go == null) go = available.Pop();
		if (go == null)
		{
			all.RemoveAll(g => g == null);
			if (all.Count >= max) return null;
			go = Make();
		}
		go.transform.position = position;
		go.transform.rotation = rotation;
		SetActive(go, true);
		return go;
	}

	public void Unspawn (GameObject go)
	{
		if (go == null || !all.Contains(go) || available.Contains(go)) return;
		SetActive(go, false);
		available.Push(go);
	}

	private GameObject Make ()
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		all.Add(go);
		if (initialize != null) initialize(go);
		return go;
	}

	private void SetActive (GameObject go, bool on)
	{
		if (setActiveRecursively) go.SetActiveRecursively(on);
		else go.active = on;
	}
}
