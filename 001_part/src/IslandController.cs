using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the timed island show on the downloaded model. islandModel must be assigned before Start
/// runs, because the first step looks up the model's children by name.
/// </summary>
public class IslandController : MonoBehaviour
{
    public GameObject islandModel;
    public IslandWaterColorController watertintController;
    public IslandMovementScript islandMovementController;
    public IslandTextsController islandTextsController;
    public IslandParticlesController islandParticlesController;
    public IslandLogoController firstLogo, secondLogo, thirdLogo;
    public IslandPoolController islandPoolController;
    public GameObject islandFbx;
    public GameObject light;
    // Use this for initialization
    void Start()
    {
        callBeginSequence();
    }

    public void playAnimation(bool value)
    {
        if (value)
        {
            islandFbx.GetComponent<Animation>().Play();
        }
        else
        {
            islandFbx.GetComponent<Animation>().Stop();
        }
    }

    public void callBeginSequence()
    {
        StartCoroutine(beginSequence());
    }

    public void callStopSequence()
    {
        StopCoroutine(beginSequence());
        watertintController.changeColor(false);
        islandMovementController.moveIsland(false);

        firstLogo.showLogo(false);
        secondLogo.showLogo(false);
        thirdLogo.showLogo(false);

        islandParticlesController.playEffects(false);

        islandTextsController.showInfo(false);
        islandTextsController.hideInfo();

        islandPoolController.fillPool(false);
        light.SetActive(false);
    }

    private void intializeComponents()
    {
        // Expects root/Island2, root/Mar/sea and Island2/Group001/poolWaterLevel inside the model.
        // If any of these children is missing, the chained lookup throws.
        islandFbx = islandModel.transform.Find("root").transform.transform.Find("Island2").gameObject;
        islandMovementController.island = islandFbx.transform;
        watertintController.myMaterial = islandModel.transform.Find("root").transform.transform.Find("Mar").transform.Find("sea").gameObject.GetComponent<Renderer>();
        islandPoolController.waterLevelMesh = islandFbx.transform.Find("Group001").transform.Find("poolWaterLevel").gameObject;
    }

    private IEnumerator beginSequence()
    {
        // Children are resolved here rather than in Awake because islandModel is set just after
        // this object is instantiated. Start runs only after that.
        intializeComponents();
        light.SetActive(true);
        watertintController.changeColor(true);
        islandMovementController.moveIsland(true);

        firstLogo.showLogo(true);
        secondLogo.showLogo(true);
        thirdLogo.showLogo(true);

        // Texts appear 10.5 s after the start, effects at 11 s, and the pool starts filling at 20
        // s.
        yield return new WaitForSeconds(10.5f);
        islandTextsController.showInfo(true);

        yield return new WaitForSeconds(0.5f);
        islandParticlesController.playEffects(true);

        yield return new WaitForSeconds(9.0f);
        islandPoolController.fillPool(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
