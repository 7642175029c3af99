/*
 * Keeps one pole alive at the spawner's position. It optionally spawns one at Start, and whenever
 * the current instance is gone it counts spawnDelay and instantiates a replacement. A new pole
 * either activates at once or stays inactive until EnablePole has waited enableDelay.
 */
using UnityEngine;
using System.Collections;

public class PoleSpawner : MonoBehaviour
{
    public GameObject polePrefab;
    [Tooltip("If not spawned at start, use delay")]
    public bool spawnAtStart;
    public float spawnDelay;
    public bool enableAtSpawn;
    [Tooltip("If not enabled at start, use delay")]
    public float enableDelay;
    Pole _currentInstance;
    float _timer;
    GameObject _prefabGizmoInstance;

    void Start()
    {
        if (spawnAtStart)
        {
            SpawnPole();
        }
    }


    void Update()
    {
        // Unity's null check is true once the pole has been destroyed, for example at zero HP. It
        // is also true before any spawn, so without spawnAtStart the first pole appears after
        // spawnDelay.
        if (_currentInstance == null)
        {
            _timer += Time.deltaTime;
            if (_timer >= spawnDelay)
            {
                SpawnPole();
            }
        }
    }

    void SpawnPole()
    {
        _currentInstance = ((GameObject)Instantiate(polePrefab, transform.position, transform.rotation)).GetComponent<Pole>();
        // The timer only advances while no pole exists, so the next respawn delay counts from the
        // pole's destruction.
        _timer = 0.0f;
        if (enableAtSpawn)
        {
            _currentInstance.gameObject.SetActive(true);
        }
        else
        {
            _currentInstance.gameObject.SetActive(false);
            // If the spawner is disabled during the wait, StopAllCoroutines ends it and the pole
            // stays inactive. The pole still exists, so no respawn happens.
            StartCoroutine(EnablePole());
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }
    IEnumerator EnablePole()
    {
        yield return Yielders.WaitForSeconds(enableDelay);
        // The pole may have been destroyed during the wait.
        if (_currentInstance != null)
        {
            _currentInstance.gameObject.SetActive(true);
        }
    }
    void OnDrawGizmos()
    {
    }
}
