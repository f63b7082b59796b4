/*
 * Spawns the player over the network, and in co-op mode a follower, at a stored per-level point.
 * It can add support cubes, a pet and a gate, then re-enables ThirdPersonController. The static
 * flags cooper, cooperdie, Gate and PetSelect are set elsewhere and are read here; being static,
 * they keep their values across scene loads.
 */
using System;
[System.Serializable]
public class SpawnPrefab2 : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform playerPrefab1;
	public UnityEngine.Transform playerPrefab2;
	public UnityEngine.Transform followPrefab1;
	public UnityEngine.Transform followPrefab2;
	public UnityEngine.Transform GatePrefab;
	public UnityEngine.Transform cube;
	public UnityEngine.Transform[] PetPrefab;
	private UnityEngine.Transform cube1;
	private UnityEngine.Transform cube2;
	private UnityEngine.Transform player;
	/// <summary>
	/// When cooper is true and cooperdie is false, the next spawn makes a follower and a player
	/// instead of a single player.
	/// </summary>
	[System.NonSerialized]
	public static bool cooper;
	[System.NonSerialized]
	public static bool cooperdie;
	[System.NonSerialized]
	public static bool Gate;
	private UnityEngine.Transform playerPrefab;
	private UnityEngine.Transform followPrefab;
	private UnityEngine.Vector3 intPosition;
	[System.NonSerialized]
	public static int PetSelect;
	private UnityEngine.Transform Pet;
	static SpawnPrefab2()
	{
		SpawnPrefab2.cooper = false;
		SpawnPrefab2.cooperdie = false;
		SpawnPrefab2.Gate = false;
		SpawnPrefab2.PetSelect = 0;
	}
	public virtual void Start()
	{
		// The follower prefab is crossed over with the player: SelectP 1 gives playerPrefab1 with
		// followPrefab2, and SelectP 2 gives playerPrefab2 with followPrefab1.
		if (UnityEngine.PlayerPrefs.GetInt("SelectP", 0) == 1)
		{
			this.playerPrefab = this.playerPrefab1;
			this.followPrefab = this.followPrefab2;
		}
		if (UnityEngine.PlayerPrefs.GetInt("SelectP", 0) == 2)
		{
			this.playerPrefab = this.playerPrefab2;
			this.followPrefab = this.followPrefab1;
		}
		// The key is built from the level index. In level 3, for example, the key is
		// "3LevelPoint".
		string levelPoint = UnityEngine.Application.loadedLevel + "LevelPoint";
		if (UnityEngine.Application.loadedLevel == 24)
		{
			if (UnityEngine.Application.loadedLevel == 24)
			{
				// In level 24, RDxia 0 keeps the spawner's own position. Any other value reads the
				// point saved under "RandomLevelPoint" + RDnum.
				if (UnityEngine.PlayerPrefs.GetInt("RDxia") == 0)
				{
					this.intPosition = this.transform.position;
				}
				else
				{
					levelPoint = "RandomLevelPoint" + UnityEngine.PlayerPrefs.GetInt("RDnum");
					UnityEngine.MonoBehaviour.print(levelPoint + "==========");
					// A zero vector means no point was saved, so the spawner's own position is
					// used.
					if (PlayerPre.GetVector3(levelPoint) != UnityEngine.Vector3.zero)
					{
						this.intPosition = PlayerPre.GetVector3(levelPoint);
					}
					else
					{
						this.intPosition = this.transform.position;
					}
				}
			}
		}
		else
		{
			if (PlayerPre.GetVector3(levelPoint) != UnityEngine.Vector3.zero)
			{
				this.intPosition = PlayerPre.GetVector3(levelPoint);
			}
			else
			{
				this.intPosition = this.transform.position;
			}
		}
		UnityEngine.GameObject tempCamera = UnityEngine.GameObject.Find("Main Cameranear");
		// Places the "Main Cameranear" object 10 units behind and 5 above the spawn point, along
		// the spawner's own axes.
		tempCamera.transform.position = this.intPosition - this.transform.forward * 10 + this.transform.up * 5;
		StartCoroutine_Auto(this.OnNetworkLoadedLevel());
	}
	public virtual System.Collections.IEnumerator OnNetworkLoadedLevel()
	{
		if (UnityEngine.Application.loadedLevel == 24 || UnityEngine.Application.loadedLevel == 26)
		{
			// In levels 24 and 26, spawning waits 0.5 s.
			yield return new UnityEngine.WaitForSeconds(0.5F);
		}
		if (SpawnPrefab2.cooper && !SpawnPrefab2.cooperdie)
		{
			this.player = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.followPrefab, this.intPosition - UnityEngine.Vector3.right * 2, this.transform.rotation, 0);
			if (UnityEngine.Application.loadedLevel == 24 || UnityEngine.Application.loadedLevel == 26)
			{
				// In levels 24 and 26, a cube is spawned 1.1 units below each character. Both
				// cubes are destroyed one second after spawning ends.
				this.cube1 = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.cube, this.intPosition - UnityEngine.Vector3.right * 2 - UnityEngine.Vector3.up * 1.1F, this.transform.rotation, 0);
			}
			yield return null;
			((PrivateStatus)this.player.GetComponent(typeof(PrivateStatus))).playerID = this.player.GetInstanceID();
			yield return null;
			// The player spawns 2 units along +x and the follower 2 units along -x, both from
			// intPosition.
			this.player = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.playerPrefab, this.intPosition + UnityEngine.Vector3.right * 2, this.transform.rotation, 0);
			if (UnityEngine.Application.loadedLevel == 24 || UnityEngine.Application.loadedLevel == 26)
			{
				this.cube2 = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.cube, this.intPosition + UnityEngine.Vector3.right * 2 - UnityEngine.Vector3.up * 1.1F, this.transform.rotation, 0);
			}
			yield return null;
			((PrivateStatus)this.player.GetComponent(typeof(PrivateStatus))).playerID = this.player.GetInstanceID();
			this.player = null;
		}
		else
		{
			this.player = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.playerPrefab, this.intPosition, this.transform.rotation, 0);
			if (UnityEngine.Application.loadedLevel == 24 || UnityEngine.Application.loadedLevel == 26)
			{
				this.cube1 = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.cube, this.intPosition - UnityEngine.Vector3.up * 1.1F, this.transform.rotation, 0);
			}
			yield return null;
			((PrivateStatus)this.player.GetComponent(typeof(PrivateStatus))).playerID = this.player.GetInstanceID();
			this.player = null;
			yield return null;
			if (SpawnPrefab2.PetSelect != 0)
			{
				// PetSelect is 1-based: 2 picks PetPrefab[1]. The pet spawns 2 units along -x,
				// only in the non-co-op branch.
				this.Pet = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.PetPrefab[SpawnPrefab2.PetSelect - 1], this.intPosition - UnityEngine.Vector3.right * 2, this.transform.rotation, 0);
				yield return null;
				((PrivateStatusPet)this.Pet.GetComponent(typeof(PrivateStatusPet))).playerID = this.Pet.GetInstanceID();
				yield return null;
			}
		}
		// The gate spawns only in level 5 when Gate is set and a GatePrefab is assigned. It goes 4
		// units along -z and 2 up from the spawn point.
		if (SpawnPrefab2.Gate && UnityEngine.Application.loadedLevel == 5 && this.GatePrefab)
		{
			UnityEngine.Network.Instantiate(this.GatePrefab, this.intPosition - UnityEngine.Vector3.forward * 4 + UnityEngine.Vector3.up * 2, this.transform.rotation, 0);
		}
		if (UnityEngine.Application.loadedLevel == 24 || UnityEngine.Application.loadedLevel == 26)
		{
			if (this.cube1)
			{
				UnityEngine.Object.Destroy(this.cube1.gameObject, 1);
			}
			if (this.cube2)
			{
				UnityEngine.Object.Destroy(this.cube2.gameObject, 1);
			}
		}
		// Runs after spawning, so that control is re-enabled and both yun flags are cleared.
		ThirdPersonController.isControllable = true;
		ThirdPersonController.yun2 = false;
		ThirdPersonController.yun = false;
    }
        public virtual void DesPet()
        {
                if(Pet != null)
                {
                     print("shan chu");
			// Uses Object.Destroy on the spawned pet, not Network.Destroy.
			UnityEngine.Object.Destroy(Pet.gameObject);
                }       
        }
	public virtual void OnPlayerDisconnected(UnityEngine.NetworkPlayer player)
	{
		UnityEngine.Debug.Log("Server destroying player");
		UnityEngine.Network.RemoveRPCs(player, 0);
		UnityEngine.Network.DestroyPlayerObjects(player);
	}
	public virtual void Main()
	{
	}
}
