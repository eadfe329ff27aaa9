/*
 * Central helper for UI motion. Most methods take a GameObject, set up its uTools tween component
 * for position, scale, alpha or shake, and then for most of them rewind it with ResetToBeginning
 * and enable it so it plays. Only a null target is checked for; the tween component is assumed to
 * be there. The sprite fade is the only animation run here directly, as a coroutine owned by this
 * handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimationHandler : SingletonMonoBehaviour<UIAnimationHandler>
{
    #region PUBLIC
    /// <summary>
    /// Slides a panel to the origin. If from.x is 0, as PanelCloseAnimate leaves it, from is taken
    /// from the last target instead: after a close (from 0, to (2000,1,1)) the panel slides back in
    /// from (2000,1,1) to 0.
    /// </summary>
    public void PanelOpenAnimate(GameObject target)
    {
        if(target != null)
        {
            if(target.GetComponent<uTools.TweenPosition>().from.x.Equals(0.0f))
            {
                target.GetComponent<uTools.TweenPosition>().from = target.GetComponent<uTools.TweenPosition>().to;
            }

            target.GetComponent<uTools.TweenPosition>().delay = 0.1f;
            target.GetComponent<uTools.TweenPosition>().duration = 0.2f;
            target.GetComponent<uTools.TweenPosition>().to = Vector3.zero;
            target.GetComponent<uTools.TweenPosition>().ResetToBeginning();
            target.GetComponent<uTools.TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// Slides the panel from the origin out to x 2000 in 0.2 s after a 0.1 s delay.
    /// </summary>
    public void PanelCloseAnimate(GameObject target)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenPosition>().delay = 0.1f;
            target.GetComponent<uTools.TweenPosition>().duration = 0.2f;
            target.GetComponent<uTools.TweenPosition>().from = Vector3.zero;
            target.GetComponent<uTools.TweenPosition>().to = new Vector3(2000, 1, 1);
            target.GetComponent<uTools.TweenPosition>().ResetToBeginning();
            target.GetComponent<uTools.TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// Starting from the current scale lets an interrupted close reverse from where it stopped: at
    /// scale 0.4 the panel grows from 0.4 to 1 over 0.25 s.
    /// </summary>
    public void PanelPopupAnimate(GameObject target)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenScale>().from = target.transform.localScale;
            target.GetComponent<uTools.TweenScale>().to = new Vector3(1.0f, 1.0f, 1.0f);
            target.GetComponent<uTools.TweenScale>().delay = 0.001f;
            target.GetComponent<uTools.TweenScale>().duration = 0.25f;
            target.GetComponent<uTools.TweenScale>().ResetToBeginning();
            target.GetComponent<uTools.TweenScale>().enabled = true;
        }
    }

    /// <summary>
    /// Shrinks from the current scale to zero in 0.15 s, faster than the 0.25 s open.
    /// </summary>
    public void PanelPopupCloseAnimate(GameObject target)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenScale>().delay = 0.001f;
            target.GetComponent<uTools.TweenScale>().duration = 0.15f;
            target.GetComponent<uTools.TweenScale>().from = target.transform.localScale;
            target.GetComponent<uTools.TweenScale>().to = Vector3.zero;
            target.GetComponent<uTools.TweenScale>().ResetToBeginning();
            target.GetComponent<uTools.TweenScale>().enabled = true;
        }
    }

    /// <summary>
    /// Scales in whichever direction from and to give, over 0.15 s.
    /// </summary>
    public void ObjectScaleDownAnimation(GameObject target, Vector3 from, Vector3 to)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenScale>().delay = 0.001f;
            target.GetComponent<uTools.TweenScale>().duration = 0.15f;
            target.GetComponent<uTools.TweenScale>().from = from;
            target.GetComponent<uTools.TweenScale>().to = to;
            target.GetComponent<uTools.TweenScale>().ResetToBeginning();
            target.GetComponent<uTools.TweenScale>().enabled = true;
        }
    }

    /// <summary>
    /// The int goes straight into the 0 to 1 alpha channel, so 0 is transparent and 1 is opaque.
    /// </summary>
    public void SetSpriteAlpha(SpriteRenderer sprite, int alpha)
    {
       sprite.color =  new Color (sprite.color.r, sprite.color.g, sprite.color.b, alpha);
    }

    public void SpriteFadeOut(SpriteRenderer sprite, float duration)
    {
        StartCoroutine(SpriteFadeOutCR(sprite, duration));
    }

    /// <summary>
    /// Fades alpha from 1 to 0, whatever the starting alpha. With a duration of 0.5, alpha is 0.5
    /// after 0.25 s, and on the last frame currentTime passes 0.5 and Lerp clamps it to 0. A
    /// duration of 0 or less skips the loop and leaves alpha unchanged. The null check ends the
    /// fade if the sprite is destroyed partway through.
    /// </summary>
    IEnumerator SpriteFadeOutCR(SpriteRenderer sprite, float duration)
    {
        float currentTime = 0.0f;

        while(currentTime < duration)
        {
            if(sprite == null)
            {
                yield break;
            }
            
            currentTime += Time.deltaTime;
            float alpha = Mathf.Lerp(1.0f, 0.0f, currentTime / duration);
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Fixed 2.5 s move after a 0.1 s delay; the overload below takes the duration. Neither sets
    /// method or style, so a target already set up by ButtonTaperHandAnimation keeps that easing
    /// and ping-pong.
    /// </summary>
    public void MoveAnimation(GameObject target, Vector3 from, Vector3 to)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenPosition>().delay = 0.1f;
            target.GetComponent<uTools.TweenPosition>().duration = 2.5f;
            target.GetComponent<uTools.TweenPosition>().from = from;
            target.GetComponent<uTools.TweenPosition>().to = to;
            target.GetComponent<uTools.TweenPosition>().ResetToBeginning();
            target.GetComponent<uTools.TweenPosition>().enabled = true;
        }
    }

    public void MoveAnimation(GameObject target, Vector3 from, Vector3 to, float duration)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenPosition>().delay = 0.1f;
            target.GetComponent<uTools.TweenPosition>().duration = duration;
            target.GetComponent<uTools.TweenPosition>().from = from;
            target.GetComponent<uTools.TweenPosition>().to = to;
            target.GetComponent<uTools.TweenPosition>().ResetToBeginning();
            target.GetComponent<uTools.TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// Bounces between from and to in ping-pong with EaseOutBack overshoot, after a 0.25 s delay;
    /// the method and style stay on the component for later tweens.
    /// </summary>
    public void ButtonTaperHandAnimation(GameObject target, Vector3 from, Vector3 to, float duration)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenPosition>().delay = 0.25f;
            target.GetComponent<uTools.TweenPosition>().duration = duration;
            target.GetComponent<uTools.TweenPosition>().from = from;
            target.GetComponent<uTools.TweenPosition>().to = to;
            target.GetComponent<uTools.TweenPosition>().ResetToBeginning();
            target.GetComponent<uTools.TweenPosition>().enabled = true;
            target.GetComponent<uTools.TweenPosition>().method = uTools.EaseType.EaseOutBack;
            target.GetComponent<uTools.TweenPosition>().style = uTools.Tweener.Style.PingPong;
        }
    }

    /// <summary>
    /// Only disables the shake; nothing here enables it.
    /// </summary>
    public void DisableShakeAnimation(GameObject target)
    {
        if(target != null)
        {
            target.GetComponent<uTools.TweenShake>().enabled = false;
        }
    }

    /// <summary>
    /// The ends are ints, so only whole values such as 0 and 1 reach the alpha; the fade runs 2.5 s
    /// after a 0.1 s delay.
    /// </summary>
    public void EnableAlphaAnimation(GameObject target, int from, int to)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenAlpha>().delay = 0.1f;
            target.GetComponent<uTools.TweenAlpha>().duration = 2.5f;
            target.GetComponent<uTools.TweenAlpha>().from = from;
            target.GetComponent<uTools.TweenAlpha>().to = to;
            target.GetComponent<uTools.TweenAlpha>().ResetToBeginning();
            target.GetComponent<uTools.TweenAlpha>().enabled = true;
        }
    }

    public void DisableAlphaAnimation(GameObject target)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenAlpha>().enabled = false;
        }
    }

    /// <summary>
    /// Changes only from, and EnableAlphaAnimation sets from itself, overwriting this value.
    /// </summary>
    public void SetFromAlpha(GameObject target, int alpha)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenAlpha>().from = alpha;
        }
    }

    /// <summary>
    /// Turns the tween back on without rewinding it or changing its settings.
    /// </summary>
    public void EnablePositionAnimation(GameObject target)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenPosition>().enabled = true;
        }
    }

    public void DisablePositionAnimation(GameObject target)
    {
        if (target != null)
        {
            target.GetComponent<uTools.TweenPosition>().enabled = false;
        }
    }
    #endregion
}
