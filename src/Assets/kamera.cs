using UnityEngine;

public class kamera : MonoBehaviour
{
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        // The player is found once, by this exact object name.
        player = GameObject.Find("Toko_Attack1_1");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 playerPos = player.transform.position;
        // The camera keeps its own z and sits 1.2 units above the player.
        transform.position = new Vector3(playerPos.x, playerPos.y + 1.2f, transform.position.z);
    }
}
