/*
 * Pairs a mission id, 0 by default, with a newly created Mission record.
 */
using UnityEngine;

public class MissionData
{ 
    public int mission_id_ = 0;
    public Mission mission_= new Mission();
}
