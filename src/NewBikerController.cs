/*
 * A car-style walker that first drops straight down. SetUpNewBiker stores the walker settings plus
 * a drop distance. Update then lowers the biker by Speed each frame until less than 1 unit of
 * distance remains, and after that it uses the normal Move.
 */
using UnityEngine;

public class NewBikerController : CarController
{
    private float downDistance;

    // Use this for initialization
    void Start()
    {

    }

    public void SetUpNewBiker(bool _isGoRight, float _speed, float _ratio, float _downDistance)
    {
        SetUpWalker(_isGoRight, _speed, _ratio);
        this.downDistance = _downDistance;
    }

    void Update()
    {
        if (this.downDistance < 1f)
        {
            this.Move();
        }
        else
        {
            var pos = this.transform.localPosition;
            this.transform.localPosition = new Vector3(pos.x, pos.y-this.Speed, pos.z);
            // The drop can overshoot. For example, a distance of 10 with speed 3 steps through 7,
            // 4, 1 and -2, a total drop of 12.
            this.downDistance -= this.Speed;
        }
    }
}
