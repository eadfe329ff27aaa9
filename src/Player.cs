/*
 * Drives the player character's body, look and walking animation. Init makes the Rigidbody2D
 * static with frozen rotation and dresses the character from stored preferences.
 * updatePlayerDynamic turns the body dynamic and flags the player as moving, which lets Update
 * start the walk trigger, edge pushes and two-sprite frame flipping. Goal and death reactions stop
 * the frame flipping and fire their own animator triggers. Sprites are found through a fixed child
 * hierarchy, so its order must match the paths used here.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set once the Walk trigger has fired and not cleared in this class, so the trigger fires only
    /// once.
    /// </summary>
    private bool _animation = false;
    private bool _frame_animation = false;
    private bool _stop_frame_animation = false;
    private float _time = 0;
    /// <summary>
    /// Seconds between sprite swaps; LineCreator.UpdatePlayer can overwrite it.
    /// </summary>
    public float _frame_animation_max = 0.25f;

    void Start()
    {

        Init();

    }

    public void Init()
    {

        this.gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;
        this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        PlayerDressChange();
    }

    void Update()
    {
        if (GameEventManager.Instance.GetPlayerMoving())
        {
            if (!_animation)
            {
                _animation = true;
                Animator animator = GetComponent<Animator>();
                animator.SetTrigger("Walk");
            }
            PlayerScreenEdgeCollision();
            this.FrameAnimation();
        }
        else
        {
            // Whenever the player is not flagged as moving, the body is forced back to static so
            // physics stops moving it.
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }

    }

    public void GoalReactionMotion()
    {
        this._stop_frame_animation = true;
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("Complete");
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
        var count = 1;
        // The timer fires immediately and then every 0.1 s, alternating velocity: the first tick
        // sees count 1, sets it to 2 and moves up at speed 5; the next sees 2, resets it to 1 and
        // moves down. With gravity off this makes a bobbing motion. AddTo ends the subscription
        // when the GameObject is destroyed.
        Observable.Timer(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(0.1)).Subscribe(_ =>
        {
            if (count % 2 == 0)
            {
                count = 1;
                this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -10, 0).normalized * 5f;
            }
            else
            {
                count += 1;
                this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 10, 0).normalized * 5f;
            }
        }).AddTo(this.gameObject);
    }

    public void DeathReactionMotion()
    {
        this._stop_frame_animation = true;
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("Die");
    }

    public void updatePlayerDynamic()
    {
        // Only the first call while the body is not dynamic switches it and raises the moving
        // flag; repeated calls do nothing.
        if (this.gameObject.GetComponent<Rigidbody2D>().bodyType != RigidbodyType2D.Dynamic)
        {
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            GameEventManager.Instance.SetPlayerMoving(true);
        }
    }

    /// <summary>
    /// load playerdress info from the pref file and change Player appearance accordingly.
    /// </summary>
    private void PlayerDressChange()
    {
        string CHARA_BODY_PREF = CommonObjectManager.Instance.GetStringFromPref(CommonObjectManager.PLAYER_PREF_KEY.CHARA_BODY);
        string CHARA_FACE_PREF = CommonObjectManager.Instance.GetStringFromPref(CommonObjectManager.PLAYER_PREF_KEY.CHARA_FACE);
        string CHARA_HAIR_PREF = CommonObjectManager.Instance.GetStringFromPref(CommonObjectManager.PLAYER_PREF_KEY.CHARA_HAIR);
        // A missing or empty preference falls back to the default sprite name for that slot.
        if (CHARA_BODY_PREF == null || CHARA_BODY_PREF.Equals(string.Empty))
        {
            CHARA_BODY_PREF = ConstantsManager.SpriteLoad.DEFAULT_WEAR;
        }
        if (CHARA_FACE_PREF == null || CHARA_FACE_PREF.Equals(string.Empty))
        {
            CHARA_FACE_PREF = ConstantsManager.SpriteLoad.DEFAULT_FACE;
        }
        if (CHARA_HAIR_PREF == null || CHARA_HAIR_PREF.Equals(string.Empty))
        {
            CHARA_HAIR_PREF = ConstantsManager.SpriteLoad.DEFAULT_HAIR;
        }
        Sprite cloth = Resources.Load<Sprite>("RawImage/Game/Character/LT/chara/Wear/" + CHARA_BODY_PREF);
        Sprite clothWalk = Resources.Load<Sprite>("RawImage/Game/Character/LT/chara/Wear/" + CHARA_BODY_PREF + "_Walk");
        Sprite face = Resources.Load<Sprite>("RawImage/Game/Character/LT/chara/Face/" + CHARA_FACE_PREF);
        Sprite hair = Resources.Load<Sprite>("RawImage/Game/Character/LT/chara/Hair/" + CHARA_HAIR_PREF);
        // The fixed hierarchy is child 0 → child 0 → child 0 for the standing wear, its child 0
        // for the walking wear, and child 0 → child 1 → children 0 and 1 for face and hair.
        transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = cloth;
        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = clothWalk;
        transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = face;
        transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sprite = hair;
    }

    private void PlayerScreenEdgeCollision()
    {
        float dist = (transform.position - Camera.main.transform.position).z;//dist = 모델과 카메라간의 거리 , Posiotion.z == 떨어져 있는 만큼.

        // rightBorder holds the world x of the viewport's left edge plus 0.2, and leftBorder that
        // of the right edge minus 0.2. The impulses below push the player back inward and downward
        // when it passes either margin.
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, dist)).x + 0.2f;
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, dist)).x - 0.2f;
        if (transform.position.x > leftBorder)
        {
            this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(-10, -10, 0), ForceMode2D.Impulse);
        }
        else if (transform.position.x < rightBorder)
        {
            this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(+10, -10, 0), ForceMode2D.Impulse);
        }
    }

    private void FrameAnimation()
    {
        // Once stopped, the standing sprite is shown and the walking sprite hidden on every call.
        if (this._stop_frame_animation)
        {
            this._frame_animation = true;
            transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            this._time += Time.deltaTime;
            if (this._time > this._frame_animation_max)
            {
                // The threshold is subtracted rather than zeroed to keep the leftover time, e.g.
                // with 0.25 an accumulated 0.26 leaves 0.01 and swaps the sprites once.
                this._time -= this._frame_animation_max;
                if (_frame_animation)
                {
                    this._frame_animation = false;
                    transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    this._frame_animation = true;
                    transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }
    }
}
