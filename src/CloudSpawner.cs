/*
 * Keeps a pool of randomly chosen cloud prefabs and spreads a first batch across the sky at start.
 * After that it activates one more cloud left of view every 8 to 16 seconds. Clouds are
 * deactivated rather than destroyed when they report leaving the window, and the pool grows on
 * demand up to MaxAmountPooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudSpawner : MonoBehaviour {
    public List<GameObject> PooledObjectTypes;
    public List<GameObject> PooledObjects;
    public int AmountPooled = 5;
    public int MaxAmountPooled = 10;
    
    private Transform _transform;

    void Start() {
        _transform = GetComponent<Transform>();

        PooledObjects = new List<GameObject>();

        for(int i = 0; i < AmountPooled; i++) {
	        GameObject obj = (GameObject)Instantiate(PooledObjectTypes[Random.Range(0, PooledObjectTypes.Count)]);
	        obj.SetActive(false);
	        PooledObjects.Add(obj);
        }

        SetFirstClouds();
    }

    void OnEnable() {
        StartCoroutine(SpawnClouds());
    }

    #region Chrono
    private IEnumerator SpawnClouds() {
        // OnEnable runs before Start, so this one-second wait lets Start fill the pool before the
        // first spawn.
        yield return new WaitForSeconds(1);
        while(true) {
            ActivateAndPositionCloud(new Vector2(Random.Range(-10, -4), Random.Range(0.6f, 2f)));
            yield return new WaitForSeconds(Random.Range(8f, 16f));
        }
    }
    #endregion

    private void SetFirstClouds() {
        for(int i = 0; i < AmountPooled; i++) {
            // Uses the starting pool size, so with AmountPooled at 5 all five fresh clouds are
            // placed between x -3 and 3.
            ActivateAndPositionCloud(new Vector2(Random.Range(-3f, 3f), Random.Range(0.6f, 2f)));
        }
    }

    #region Cloud Methods
    private void ActivateAndPositionCloud(Vector2 startPos) {
        GameObject cloud = GetPooledObject();
        if(cloud != null) {
            cloud.transform.parent = _transform;
            cloud.transform.position = startPos;
	        cloud.SetActive(true);
            cloud.GetComponent<Cloud>().OnCloudExitedWindow -= CloudDestroyed;
            cloud.GetComponent<Cloud>().OnCloudExitedWindow += CloudDestroyed;
        }
    }

    private void CloudDestroyed(GameObject cloud) {
        DestroyPooledObject(cloud);
    }
    #endregion


    /// <summary>
    /// Returns the first inactive pooled object. If all are active, it creates a new one while
    /// AmountPooled is below the maximum; otherwise it returns null, which callers skip.
    /// </summary>
    public GameObject GetPooledObject() {
        for(int i = 0; i < PooledObjects.Count; i++){
	        if(!PooledObjects[i].activeInHierarchy){
		        return PooledObjects[i];
	        }
        }

        if(AmountPooled < MaxAmountPooled){
	        AmountPooled++;
	        GameObject obj = (GameObject)Instantiate(PooledObjectTypes[Random.Range(0, PooledObjectTypes.Count)]);
	        PooledObjects.Add(obj);
	        return obj;
        }

        return null;
    }

    public void DestroyPooledObject(GameObject destroyed) {
        destroyed.SetActive(false);
    }
}
