/*
 * Slot for a calendar tile: it takes one tile at a time, snaps it to the slot's position and
 * records whether it is the expected tile.
 */
using UnityEngine;

public class CalendarHole : MonoBehaviour {
    public bool Occupied;
    public Transform RightTile;
    public bool IsSetRight;

    public void SetTile(Transform tile) {
        if(!Occupied) {
	        Occupied = true;
	        tile.position = this.transform.position;
            if(tile == RightTile) {
                IsSetRight = true;
            }
        }
    }

    public void UnsetTile() {
        if(Occupied) {
            Occupied = false;
            IsSetRight = false;
        }
    }
}
