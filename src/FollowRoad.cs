using UnityEngine;
using RoadMaker;
/// <summary>
/// Moves this object along a chain of Road curves, carrying any overshoot past a curve's end into
/// the next joined Road.
/// </summary>
public class FollowRoad : MonoBehaviour
{
    Road currentRoad;
    bool following;
    float currentValue;
    public float speed = 0.01f;
    public float smoothingAccuracy = 10000f; //How close together the distance sample points are. Higher = more accurate but more expensive. Lower = faster but not as smooth and uniform.

    public void StartFollow(Road startRoad)
    {
        currentRoad = startRoad;
        following = true;
    }
    void Update()
    {
        if (following)
        {
            // A road removed mid-follow, or a null set when the chain ended, stops following on
            // the next frame.
            if(currentRoad == null)
            {
                following = false;
                return;
            }
            //Set my position at the current curve position
            transform.position = currentRoad.GetBezierPointPosition(currentValue);

            //Determine the next value that gets us closest to our desired speed
            currentValue = GetNextValue(speed * Time.deltaTime, currentValue, currentRoad);
            
            //If we get to the end of this curve, start following a joined curve if possible
            if (currentValue > 1)
            {
                // Keep the overshoot so motion continues smoothly into the next curve.
                currentValue--;
                // Only Road joins are followed; any other joined object ends the chain.
                if (currentRoad.endJoinedRoadObject != null && currentRoad.endJoinedRoadObject is Road)
                {
                    currentRoad = (Road)currentRoad.endJoinedRoadObject;
                }
                else
                {
                    currentRoad = null;
                }
            }
        }
    }
    //Finds the next float (between 0 and 1) value along the curve which is as close to our original[input] value + speed along the curve
    public float GetNextValue(float speed, float lastValue, Road road)
    {
        float next = lastValue;
        float summedDistance = 0;                                                      //sum of travelled distances
        Vector3 lastBezierPosition = road.GetBezierPointPosition(lastValue);      //position at last value

        while(summedDistance < speed && next < 1)
        {
            next += 1/smoothingAccuracy;                                         //advance by 1 sample point
            summedDistance += Vector3.Distance(lastBezierPosition,road.GetBezierPointPosition(next));//Add the distance between the last sampled position and this position to our summation
            lastBezierPosition = road.GetBezierPointPosition(next);                          //Set last point to this point
        }

        return next;
	}
}
