/*
 * Moves a walker along y: nextPosY returns the current y plus Speed times Ratio.
 */
using UnityEngine;

public class CarController : WalkerControler
{
    // Use this for initialization
    void Start()
    {

    }

    protected override float nextPosY(Vector3 pos)
    {
        return pos.y + this.Speed * this.Ratio;
    }
}
