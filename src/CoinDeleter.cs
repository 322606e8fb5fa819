using UnityEngine;
using UnityEngine.UI;

public class CoinDeleter : MonoBehaviour
{

    private int _numberOfParticles;

    private ParticleSystem partSystem;

    private Text text;

    // Use this for initialization
    void Start()
    {
        partSystem = this.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {

        // _numberOfParticles is never assigned here, so it stays 0 and the object is destroyed
        // once no particles remain.
        int particleCount = partSystem.particleCount;

        if (particleCount <= this._numberOfParticles)
        {
            Destroy(this.gameObject);

        }
    }
}
