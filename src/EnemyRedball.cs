/*
 * Ends the red-ball round when an object tagged redball stays inside this 2D trigger. It spawns
 * four particle effects at the player ball, plays the death sound and calls GameOverRedBall. It
 * then swaps the visible player ball for the enemy one.
 */
using UnityEngine;

public class EnemyRedball : MonoBehaviour
{
    public RedBallController redBallController;
    public GameObject redballPlayer;
    public GameObject particlePrefab;
    public CollisionTrigger agarre;
    public GameObject redballEnemy;
   public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("redball"))
        {
            Instantiate(particlePrefab, redballPlayer.transform.position, Quaternion.identity);
            Instantiate(particlePrefab, redballPlayer.transform.position, Quaternion.identity);
            Instantiate(particlePrefab, redballPlayer.transform.position, Quaternion.identity);
            Instantiate(particlePrefab, redballPlayer.transform.position, Quaternion.identity);
            redBallController.muertesound();
            agarre.GameOverRedBall(); 
           
            redballEnemy.SetActive(true);
          redballPlayer.SetActive(false);
          
        }
        
    }
}
