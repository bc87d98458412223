/*
 * Serializable holder for one bunny's visible parts: its animated character, mesh and prefab, open
 * and closed eye objects, attachment transforms for head, back and both ears, and accessories. The
 * class only stores these references and does not create or link any of them.
 */
using System;
using UnityEngine;

[Serializable]
public class BunnyVisibleMeshItem
{
    public BunnyVisibleMeshState state;
    public Animation animatedCharacter;

    public GameObject character;
    public GameObject mesh;
    public GameObject prefab;

    public GameObject eyesOpen;
    public GameObject eyesClosed;
    public Transform headNode;
    public Transform backNode;
    public Transform earLeftNode;
    public Transform earRightNode;

    /// <summary>
    /// Each accessory slot pairs the prefab to spawn with the instance made from it.
    /// </summary>
    public GameObject accessoryEarLeftPrefab;
    public GameObject accessoryEarLeftInstance;

    public GameObject accessoryEarRightPrefab;
    public GameObject accessoryEarRightInstance;

    public GameObject accessoryHeadPrefab;
    public GameObject accessoryHeadInstance;

    public GameObject accessoryBackPrefab;
    public GameObject accessoryBackInstance;
}
