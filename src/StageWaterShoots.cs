/*
 * Holds a target position and thrust value supplied through one Init call.
 */
using UnityEngine;

public class StageWaterShoots : MonoBehaviour
{
    float thrust;
    Vector2 targetPosition;

    public void Init(Vector2 _targetPosition,float _force){
        targetPosition = _targetPosition;
        thrust = _force;
    }

}
