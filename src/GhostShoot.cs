/*
 * Moves a projectile toward a fixed target while the game is unpaused and freezes it as a Static
 * body during a pause. On trigger contact, the projectile kills the moving player or removes
 * itself. Init must be called first, or the target is (0,0) and the speed is 0.
 */
using UnityEngine;

public class GhostShoot : MonoBehaviour
{
    float thrust;
    Vector2 targetPosition;

    public void Init(Vector2 _targetPosition,float _force){
        targetPosition = _targetPosition;
        thrust = _force;
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameEventManager.Instance.GetPause())
        {
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            // MoveTowards never overshoots. With thrust 5 and a 0.02 s frame, it moves 0.1 units
            // per frame and stops exactly at the target.
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, thrust * Time.deltaTime);
        }
        else {
           this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;  
        }
    }

    private void DestroyShoots()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// A moving player dies. A line or vertical bar removes the projectile while unpaused. An idle
    /// player also removes it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(!GameEventManager.Instance.GetPause() && GameEventManager.Instance.GetPlayerMoving() && collision.gameObject.tag == ConstantsManager.TAG_PLAYER_CHARA)
        {
            GameEventManager.Instance.StageFailedAndPlayerDie(true);
        }
        else if (!GameEventManager.Instance.GetPause() && (collision.gameObject.tag == ConstantsManager.TAG_LINE_CHARA || collision.gameObject.tag == ConstantsManager.TAG_VER_BAR_CHARA))
        {
            DestroyShoots();
        }
        else if (!GameEventManager.Instance.GetPlayerMoving() && collision.gameObject.tag == ConstantsManager.TAG_PLAYER_CHARA)
        {
            DestroyShoots();
        }
    }
}
