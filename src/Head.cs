using UnityEngine;

public class Head : MonoBehaviour
{
    public GameObject Enemy;
	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}

    void OnTriggerEnter(Collider Other)
    {
        // Only colliders tagged Bullet count as head hits; they are forwarded to the owning enemy
        // by message name.
        if (Other.gameObject.tag == "Bullet")
        {
            Enemy.SendMessage("HeadShoot", Other);
        }
    }

    public void MSG_Game(MessageBase InBattleInfo)
    {
        // Passes battle messages on to the enemy as a head shot.
        Enemy.SendMessage("MSG_Game_HeadShot", InBattleInfo);


    }
}
