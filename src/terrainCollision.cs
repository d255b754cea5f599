/*
 * Spawns an explosion at z -1 at any collider entering this trigger, then removes it one second
 * later.
 */
using UnityEngine;

public class terrainCollision : MonoBehaviour
{
    public GameObject explosionPrefab;

    void OnTriggerEnter2D(Collider2D other)
    {        
        Vector3 spawnPositon = other.transform.position;
        spawnPositon.z = -1;

        GameObject tempExplosion;
        tempExplosion = Instantiate(explosionPrefab, spawnPositon, Quaternion.identity);
        Destroy(tempExplosion, 1);
    }
}
