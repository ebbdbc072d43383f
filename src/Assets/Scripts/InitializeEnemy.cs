/*
 * Spawns a random enemy model under this object, scales its HP and damage with FloorManager's
 * current dungeon, and writes its HP to a text label every frame. Die plays death and gold
 * particles just in front of the enemy, may drop a ruby, and destroys the object. AttackPlayer
 * toggles an attack animation on a child of this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InitializeEnemy : MonoBehaviour
{
    public Enemy enemy;

    public int EnemyLevel;

    public SpriteRenderer Artwork;

    public Sprite[] SpriteArray;

    public ParticleSystem DeathParticle;

    public ParticleSystem GoldParticle;

    public GameObject Ruby;

    public TextMeshProUGUI EnemyHealth;

    public GameObject[] Enemies;

    private GameObject NewEnemy;

    private void Awake()
    {
        enemy = new Enemy();
    }

    private void Start()
    {
        NewEnemy = Instantiate(Enemies[Random.Range(0, Enemies.Length)], new Vector3(0, 0, 0), Quaternion.Euler(0,0,0));
        NewEnemy.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);
        NewEnemy.transform.SetParent(this.gameObject.transform);
        NewEnemy.transform.localPosition = new Vector3(0f, -.4f, 0.05f);
        
        // HP rises by 7 and damage by 4 per dungeon; at dungeon 3 that gives 121 HP and 42 damage.
        enemy.HP = (7 * FloorManager.instance.ShareCurrentDungeon()) + 100;
        enemy.Damage = (4 * FloorManager.instance.ShareCurrentDungeon()) + 30;
        Artwork.sprite = null;
        // Integer Random.Range excludes its upper bound, so loot is 10 to 19.
        enemy.Loot = Random.Range(10, 20);
    }

    private void Update()
    {
        EnemyHealth.SetText(enemy.HP + "");
    }

    public void Die() 
    {
        var NewRot = gameObject.transform.rotation * Quaternion.Euler(0, 180f, 0);
        var NewPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 2);

        Instantiate(DeathParticle, NewPos, NewRot);
        Instantiate(GoldParticle, NewPos, NewRot);

        // A ruby drops 5 times in 100 under the luck boost, otherwise 1 in 100, since Proba runs
        // from 1 to 100.
        if (FloorManager.instance.ShareLuck_Boost()) {
            int Proba = Random.Range(1, 101);
            
            if (Proba <= 5) {
                Instantiate(Ruby, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -0.1f), Quaternion.Euler(0,0,0));
            }
        } else {
            int Proba = Random.Range(1, 101);

            if (Proba <= 1) {
                Instantiate(Ruby, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -0.1f), Quaternion.Euler(0,0,0));
            }
        }

        Destroy(this.gameObject);
    }

    public void AttackPlayer(bool StartStop)
    {
        // Relies on child index 1 carrying an Animator that has an AttackPlayer bool.
        transform.GetChild(1).GetComponent<Animator>().SetBool("AttackPlayer", StartStop);
    }

    IEnumerator DestroySelf(float wait)
    {
        yield return new WaitForSeconds(wait);
        Destroy(this.gameObject);
    }
}
