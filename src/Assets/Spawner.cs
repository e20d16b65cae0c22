/*
 * SpawnObject clones spawnedObject at this position with no rotation.
 */
using UnityEngine;

[System.Serializable]
public class Spawner : MonoBehaviour
{
	public GameObject spawnedObject;

	public virtual void SpawnObject()
	{
		Instantiate(spawnedObject, transform.position, Quaternion.identity);
	}
}
