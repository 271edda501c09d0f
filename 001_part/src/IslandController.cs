/*
 * Runs a timed show on an island model. The sequence first looks up parts below islandModel
 * ("root/Island2", "root/Mar/sea" and "Group001/poolWaterLevel") and hands them to its helper
 * controllers. It then turns on the light, water tint, island movement and three logos, adds the
 * texts after 10.5 s and the particles 0.5 s later, and fills the pool 9 s after that.
 * callStopSequence cancels any pending steps and turns every helper off again. islandModel must be
 * set before the sequence starts, or initialization fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IslandController : MonoBehaviour
{
    public GameObject islandModel;
    public moveOffSet watertintController;
    public island_emerged islandMovementController;
    public textosControl islandTextsController;
    public particulasEmision islandParticlesController;
    public logoControl firstLogo, secondLogo, thirdLogo;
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
        // Every running show stops, wherever it waits between its steps.
        StopAllCoroutines();
        watertintController.foundTarget(false);
        islandMovementController.foundTarget(false);

        firstLogo.foundTarget(false);
        secondLogo.foundTarget(false);
        thirdLogo.foundTarget(false);

        islandParticlesController.foundTarget(false);

        islandTextsController.foundTarget(false);
        islandTextsController.hideInfo();

        islandPoolController.fillPool(false);
        light.SetActive(false);
    }

    private void intializeComponents()
    {
        // The child paths are fixed. If a model lacks one of them, Find returns null and the
        // following member access throws, which ends the coroutine before the light comes on.
        islandFbx = islandModel.transform.Find("root").Find("Island2").gameObject;
        islandMovementController.island = islandFbx.transform;
        watertintController.myMaterial = islandModel.transform.Find("root").Find("Mar").Find("sea").gameObject.GetComponent<Renderer>();
        islandPoolController.waterLevelMesh = islandFbx.transform.Find("Group001").Find("poolWaterLevel").gameObject;
    }

    private IEnumerator beginSequence()
    {
        intializeComponents();
        light.SetActive(true);
        watertintController.foundTarget(true);
        islandMovementController.foundTarget(true);

        firstLogo.foundTarget(true);
        secondLogo.foundTarget(true);
        thirdLogo.foundTarget(true);

        // The waits add up. Texts appear 10.5 s after start, particles at 11 s and the pool starts
        // filling at 20 s, unless callStopSequence runs first.
        yield return new WaitForSeconds(10.5f);
        islandTextsController.foundTarget(true);

        yield return new WaitForSeconds(0.5f);
        islandParticlesController.foundTarget(true);

        yield return new WaitForSeconds(9.0f);
        islandPoolController.fillPool(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
