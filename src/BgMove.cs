/*
 * Scrolls background layers in parallax as the main camera moves along z, and shakes a separate
 * list of transforms with a decaying random offset. Each parallax layer moves by the camera's
 * travel times a ratio fixed in Awake. While a shake runs, the parallax update is skipped.
 */
using UnityEngine;


[System.Serializable]
public class BgLayerParam
{
    public Transform layerTr;
    public float width;
	[HideInInspector]
    public Vector3 startPoint;
	[HideInInspector]
    public float scale;
}

public class BgMove : MonoBehaviour
{

    public BgLayerParam BaseBgLayer;


    public BgLayerParam[] BgLayers;
    public Transform[] bglayersTrans;

    float CameraStartZ;

    void Awake()
    {
        // Orthographic size times aspect is the camera's half-width in world units; camera z
        // beyond this value counts as travel.
        CameraStartZ = Camera.main.orthographicSize * (Camera.main.aspect);
        float baseMapDiff = BaseBgLayer.width - Screen.width / Global.PixelsPerUnit;
        foreach (BgLayerParam layer in BgLayers)
        {
            layer.startPoint = layer.layerTr.localPosition;
            float mapWidth = BaseBgLayer.width - layer.width;
            // Example: base width 40, screen 20 units wide and layer width 30 give scale
            // (40-30)/(40-20) = 0.5, so the layer moves half as far as the camera.
            layer.scale = mapWidth / baseMapDiff;
        }
    }
    //震动
    private bool shakeSwitch = false;
    private float shake;
    private Vector3[] restPositions;
    private int count = 0;

    public void shakeCamera(float value)
    {
        // Only the first call captures rest positions. Calls made during a shake just replace the
        // amplitude, so the layers keep settling back to the first captured positions.
        if (!shakeSwitch)
        {
            restPositions = new Vector3[bglayersTrans.Length];
            for (int i = 0; i < restPositions.Length; i++)
            {
                restPositions[i] = bglayersTrans[i].position;
            }
            shakeSwitch = true;
            shake = value;
            count = 0;
        }
        else {
            shake = value;
        }
    }

    void Update()
    {
        if (shakeSwitch)
        {
            // offsetY lies in [shake, 2*shake] and offsetZ in [-shake, 0]. The first layer moves 40%
            // of that.
            float offsetY = Random.Range(0f, shake * 1f) + shake;
            float offsetZ = Random.Range(0f, shake) - shake;

            count++;
            for (int i = 0; i < bglayersTrans.Length; i++)
            {
                if (i == 0)
                {
                    bglayersTrans[i].transform.position = new Vector3(restPositions[i].x, restPositions[i].y - offsetY * 0.4f, restPositions[i].z + offsetZ * 0.4f);
                }
                else
                {
                    bglayersTrans[i].transform.position = new Vector3(restPositions[i].x, restPositions[i].y - offsetY, restPositions[i].z + offsetZ);
                }
            }

            // The amplitude shrinks by a factor of 1.2 each frame. Starting from 0.5, it falls
            // below 0.055 on the 13th frame, which restores the rest positions and ends the shake.
            shake = shake / 1.2f;
            if (shake < 0.055)
            {
                shake = 0;
                shakeSwitch = false;
                for (int i = 0; i < restPositions.Length; i++)
                {
                    bglayersTrans[i].transform.position = restPositions[i];
                }
            }

        }
        else
        {
            float deltaZ = Camera.main.transform.position.z - CameraStartZ;
            
            // Camera travel below the start value counts as zero, so layers never move behind
            // their start point.
            if (deltaZ < 0)
            {
                deltaZ = 0;
            }
            foreach (BgLayerParam bgLayer in BgLayers)
            {
                float layerDeltaZ = deltaZ * bgLayer.scale;
                bgLayer.layerTr.position = new Vector3(bgLayer.layerTr.position.x, bgLayer.layerTr.position.y, bgLayer.startPoint.z + layerDeltaZ);

            }
        }
    }
}
