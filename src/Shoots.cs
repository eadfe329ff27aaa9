/*
 * Moves a projectile toward a fixed target at thrust units per second while the game is unpaused,
 * and holds it as a Static body during a pause. Init also turns the sprite along its path.
 * Collisions, not triggers, decide whether it kills the moving player or removes itself.
 */
using UnityEngine;

public class Shoots : MonoBehaviour
{
    float thrust;
    Vector2 targetPosition;

    public void Init(Vector2 _targetPosition, float _force){
        targetPosition = _targetPosition;
        thrust = _force;
        Strech(this.gameObject,transform.position, targetPosition, true);
    }

    /// <summary>
    /// Points transform.right along the normalized path and flips it when _mirrorZ is set. From
    /// (0,0) to (0,3), right becomes (0,1), then (0,-1).
    /// </summary>
    void Strech(GameObject _sprite, Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
    {
        Vector3 _direction = _finalPosition - _initialPosition;
        _direction      = Vector3.Normalize(_direction);
        _sprite.transform.right = _direction;
        if (_mirrorZ)
        {
            _sprite.transform.right *= -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameEventManager.Instance.GetPause())
        {
           this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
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
    /// A moving, unpaused player dies. A line or vertical bar destroys the projectile while
    /// unpaused. An idle player also destroys it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if(!GameEventManager.Instance.GetPause() && GameEventManager.Instance.GetPlayerMoving() && other.gameObject.tag == ConstantsManager.TAG_PLAYER_CHARA)
        {
            GameEventManager.Instance.StageFailedAndPlayerDie(true);
        }
        else if(!GameEventManager.Instance.GetPause() && (other.gameObject.tag == ConstantsManager.TAG_LINE_CHARA || other.gameObject.tag == ConstantsManager.TAG_VER_BAR_CHARA))
        {
            DestroyShoots();
        }
        else if(!GameEventManager.Instance.GetPlayerMoving() && other.gameObject.tag == ConstantsManager.TAG_PLAYER_CHARA)
        {
            DestroyShoots();
        }
    }
}
