/*
 * Holds two Vector2 values that the constructor sets together.
 */
using UnityEngine;

public class TwoVectors {

	public Vector2 VectorA;
	public Vector2 VectorB;

	public TwoVectors(Vector2 vectorA, Vector2 vectorB) {
		this.VectorA = vectorA;
		this.VectorB = vectorB;
	}

}
