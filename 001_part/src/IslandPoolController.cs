using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IslandPoolController : MonoBehaviour
{
    public GameObject waterLevelMesh;
    private float offset_;
    private Renderer myMaterial;
    public Transform initialPos, EndPosition;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// true starts the pool rising from its current height. false stops it rising and puts the water
    /// level back at initialPos.
    /// </summary>
    public void fillPool(bool value)
    {
        if (value)
        {
            StartCoroutine(fillPoolCoroutine());
        }
        else
        {
            StopAllCoroutines();
            waterLevelMesh.transform.localPosition = initialPos.localPosition;
        }
    }

    /// <summary>
    /// Rises 0.02 local units per frame until it reaches EndPosition's y, so the speed depends on
    /// frame rate. A gap of 1 unit takes 50 frames and can overshoot by up to 0.02.
    /// </summary>
    private IEnumerator fillPoolCoroutine()
    {
        while (waterLevelMesh.transform.localPosition.y < EndPosition.localPosition.y)
        {
            waterLevelMesh.transform.localPosition = new Vector3(waterLevelMesh.transform.localPosition.x, waterLevelMesh.transform.localPosition.y + 0.02f, waterLevelMesh.transform.localPosition.z);
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
