/*
 * Hides child renderers by their horizontal distance from the main camera. Start records each
 * renderer once with its X and Z position. Update checks them every 16th frame and changes a
 * renderer only when it crosses distDraw, using isDraw to avoid repeated writes.
 */
using UnityEngine;
using System;

public class TreeOptimizator : MonoBehaviour 
{
    public class TreeOpti
    {
        public Renderer rend;
        public Vector2 vPos;
        /// <summary>
        /// Starts as true whatever the renderer's real state, so the first pass hides the far
        /// renderers.
        /// </summary>
        public bool isDraw = true;
        public TreeOpti(Renderer r, Vector3 v)
        {
            rend = r;
            // World Z goes into the y slot because distance is measured on the ground plane.
            vPos.x = v.x;
            vPos.y = v.z;
        }
    }
    Vector2 vector = new Vector2(0, 0);
    public TreeOpti[] trees;
    public float distDraw = 300;
    Transform camTr;
    int timer = 0;
    Vector2 vPosCamera;
	void Start () 
    {
         // Positions are read only here, so a renderer that moves is still judged by its starting
         // position.
         Renderer[] arrRend = transform.GetComponentsInChildren<Renderer>();
         trees = new TreeOpti[arrRend.Length];

         for (int i = 0; i < arrRend.Length; i++)
         {
             trees[i] = new TreeOpti(arrRend[i], arrRend[i].transform.position);
         }

         camTr = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
        timer++;
        // timer reaches 16 before this branch runs, so the check happens on every 16th frame.
        if (timer>15)
        {
            timer = 0;
            vPosCamera.x = camTr.position.x;
            vPosCamera.y = camTr.position.z;
            for (int i = 0; i < trees.Length; i++)
            {
                if (Distance(vPosCamera, trees[i].vPos) > distDraw)
                {
                    if (trees[i].isDraw)
                    {
                      
                            trees[i].rend.enabled = false;
                            trees[i].isDraw = false; 
                    }
                }
                else
                {
                    if (!trees[i].isDraw)
                    {
                        trees[i].rend.enabled = true;
                        trees[i].isDraw = true; 
                    }
                }
            }
        }
	}

    
    /// <summary>
    /// Two-dimensional Euclidean distance that reuses the vector field as scratch space. For
    /// example, (0,0) to (3,4) gives 5.
    /// </summary>
    public float Distance(Vector2 a, Vector2 b)
    {
        vector.x = a.x - b.x;
        vector.y = a.y - b.y;
        
        return (float)Math.Sqrt(vector.x * vector.x + vector.y * vector.y);
    }
}
