/*
 * Serializable holder that wraps a single Transform reference.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Node 
{
	public Transform transform;
	
	public Node(){}
	
	public Node(Transform transform_)
	{
		transform = transform_;
	}
}
