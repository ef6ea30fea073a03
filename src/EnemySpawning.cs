using UnityEngine;

/// <summary>
/// Spawns a Nazi prefab at a random point in the area each time Z is pressed.
/// </summary>
public class EnemySpawning : MonoBehaviour
{
    public GameObject Nazi;
    public Vector3 MinSpawnArea;
    public Vector3 MaxSpawnArea;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // Each axis is lerped by its own random value; z is always 0.
            Vector3 SpawnPos = new Vector3(MinSpawnArea.x + Random.value * (MaxSpawnArea.x - MinSpawnArea.x),
                MinSpawnArea.y + Random.value * (MaxSpawnArea.y - MinSpawnArea.y));
            Instantiate(Nazi, SpawnPos, Quaternion.identity);
        }
    }
}
