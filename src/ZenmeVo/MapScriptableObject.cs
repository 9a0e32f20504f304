/*
 * Unity asset holding map grids as three flat arrays, integer filelds, integer objects and float
 * heights, each paired with its own width and height fields.
 */
using System;
using UnityEngine;

namespace ZenmeVo
{
    [Serializable]
    public class MapScriptableObject : ScriptableObject
    {
        [SerializeField] public int[] filelds;

        [SerializeField] public int fileldsW;
        [SerializeField] public int fileldsH;

        [SerializeField] public int[] objects;

        [SerializeField] public int objectsW;
        [SerializeField] public int objectsH;

        [SerializeField] public float[] heights;

        [SerializeField] public int heightsW;
        [SerializeField] public int heightsH;

        [SerializeField] public int[,] aa;
        [SerializeField] public int[] a;
        public int len;
    }
}
