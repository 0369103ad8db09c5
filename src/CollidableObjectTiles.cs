/*
 * Holds a sorting layer and a player reference; Update does nothing.
 */
using UnityEngine;

public class CollidableObjectTiles : MonoBehaviour
{
    public SortingLayer tileLayer;
    public Transform player;

    void Update()
    {

    }
}
