/*
 * Builds a randomised border once at startup. It walks a grid from the start to the end
 * coordinates and, on border cells only, places a random block prefab under Container and turns it
 * by random quarter turns.
 */
using UnityEngine;

public class CreateEdge : MonoBehaviour
{
    public GameObject[] Blocks;
    public GameObject Container;
    public int intXStart;
    public int intXEnd;
    public int intZStart;
    public int intZEnd;
    public int intXStep;
    public int intZStep;
    private float[] asngRotations = { 0, 90, 180, -90 };

    // Start is called before the first frame update
    void Start()
    {
        for (int intStepX = intXStart; intStepX <= intXEnd; intStepX += intXStep)
        {
            for (int intStepZ = intZStart; intStepZ <= intZEnd; intStepZ += intZStep)
            {
                // With X and Z running from 0 to 20 in steps of 10, eight of the nine cells
                // qualify. A far edge matches only when its span is an exact multiple of the step.
                if (intStepX == intXStart || intStepX == intXEnd || intStepZ == intZStart || intStepZ == intZEnd)
                {
                    int intBlock = Random.Range(0, Blocks.Length);
                    var block = Instantiate(Blocks[intBlock], Container.transform);
                    block.transform.position = new Vector3(intStepX, 0, intStepZ);

                    int intRotation1 = Random.Range(0, asngRotations.Length);
                    int intRotation2 = Random.Range(0, asngRotations.Length);
                    int intRotation3 = Random.Range(0, asngRotations.Length);

                    // The pivot sits 15 units above the block. A 180 degree turn about left lifts
                    // a block from y 0 to y 30, while the first turn, about up, only changes its
                    // facing.
                    Vector3 center = new Vector3(block.transform.position.x, 15, block.transform.position.z);

                    block.transform.RotateAround(center, Vector3.up, asngRotations[intRotation2]);
                    block.transform.RotateAround(center, Vector3.left, asngRotations[intRotation1]);
                    block.transform.RotateAround(center, Vector3.back, asngRotations[intRotation3]);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
