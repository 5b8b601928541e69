using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled trail effect: up to 50 particles show at once, each faded out by UpdateParticleTrail and
/// returned to the pool.
/// </summary>
public class AnswerParticlesGenerator : MonoBehaviour
{
	#region CONSTS
	private const int PARTICLE_POOL_COUNT = 50;

	private const int PARTICLE_SCALE = 8;

	private const int PARTICLE_MIN_MOVE = 5; //the mouse/touch has to travel at least this many pixels from the spot where the last particle was created before a new one is created
	#endregion


	#region PUBLIC
	public GameObject ParticlePrefab;
	private List<GameObjectAndImage> ParticlePool;
	private List<GameObjectAndImage> ParticlesInUse;
	#endregion


	#region PRIVATE
	private Transform _thisTransform;
	private Vector3 _lastPositionSentIn = Vector3.zero;
	private float __positionDifference;

	private List<GameObjectAndImage> _particlesToRemove = new List<GameObjectAndImage>();
	private float __updateTemp;
	private Color __tempColor = Color.white;
	#endregion


	#region MONOBEHAVIOUR
	private void Start()
	{
		_thisTransform = transform;

		//destroy the child gameobject that is the example of our puffball thing
		Destroy(transform.GetChild(0).gameObject);

		ParticlePool = new List<GameObjectAndImage>();
		ParticlesInUse = new List<GameObjectAndImage>();

		SpawnParticles();

		StartCoroutine(UpdateParticleTrail());
	}


	private void Update()
	{

	}
	#endregion


	#region PARTILCE EFFECTS
	private void SpawnParticles()
	{
		ParticlePool.Clear();
		ParticlesInUse.Clear();

		//spawn our particles and hide them in our pool (list)
		for (int i = 0; i < PARTICLE_POOL_COUNT; i++)
		{
			GameObject tempParticle = Instantiate(ParticlePrefab) as GameObject;
			tempParticle.GetComponent<RectTransform>().SetParent(_thisTransform);
			tempParticle.transform.name = "particle" + i;

			tempParticle.SetActive(false);

			ParticlePool.Add(new GameObjectAndImage(tempParticle, tempParticle.GetComponent<Image>()));
		}
	}


	public void ShowParticleAtPosition(Vector3 position)
	{
		__positionDifference = Vector3.Distance(position, _lastPositionSentIn);
		
		// Distance is measured from the last position that got a particle, so slow drags build up
		// until they pass 5 units.
		if(__positionDifference < PARTICLE_MIN_MOVE)
		{
			return;
		}

		if(ParticlePool.Count < 1)
		{
			Debug.LogWarning("AnswerParticlesGenerator.ShowParticleAtPosition() - no particls to use!");
			return;
		}

		// Updated only once a particle is really used, so a call that finds the pool empty doesn't
		// move the reference point.
		_lastPositionSentIn = position;
		

		//take out the first in the pool and move it to in use
		GameObjectAndImage ourParticle = ParticlePool[0];
		ParticlePool.RemoveAt(0);
		ParticlesInUse.Add(ourParticle);


		//activate it and put it in position
		ourParticle.gameObject.SetActive(true);
		ourParticle.image.enabled = true;
		// Reset alpha to full, because a pooled particle still holds the faded colour from its
		// last use.
		ourParticle.image.color = Color.white;
		ourParticle.gameObject.transform.position = position;
		ourParticle.gameObject.transform.localScale = Vector3.one * PARTICLE_SCALE;

		//our update loop will fade it out, deactivate it and move it back to the pool
	}


	/// <summary>
	/// Runs every frame for the object's life. Particles that fade out are returned one frame
	/// later, because removing them from ParticlesInUse inside its own foreach would throw.
	/// </summary>
	private IEnumerator UpdateParticleTrail()
	{
		while (true)
		{
			//put away old ones
			foreach (GameObjectAndImage particle in _particlesToRemove)
			{
				//remove from the in use list
				ParticlesInUse.Remove(particle);

				//now put it back in the pool
				ParticlePool.Add(particle);

				particle.image.enabled = false;

				//finally, deactivate it - it doesnt need to to be rendered any more
				particle.gameObject.SetActive(false);
			}

			_particlesToRemove.Clear();

			//update and shrink any that are in use
			if (ParticlesInUse.Count > 0)
			{
				//lerp down the magicBall colours
				foreach (GameObjectAndImage particle in ParticlesInUse)
				{
					// At 60 fps the factor is about 0.167, so alpha keeps about 83% each frame and
					// drops below 0.01 after about 26 frames (about 0.43 s).
					__updateTemp = Mathf.Lerp(particle.image.color.a, 0, Time.smoothDeltaTime * 10);
					// Only alpha is carried over, so every particle is drawn white whatever its
					// earlier tint.
					__tempColor.a = __updateTemp;
					particle.image.color = __tempColor;

					if (__updateTemp < 0.01)
					{
						_particlesToRemove.Add(particle);
					}
				}
			}

			yield return null;
		}
	}
	#endregion


	#region CLASS
	/// <summary>
	/// This is just a little class to keep the object and it's components all together so we don't retrieve to wrong one when looping
	/// </summary>
	private class GameObjectAndImage
	{
		public GameObject gameObject;
		public Image image;

		public GameObjectAndImage(GameObject go, Image im)
		{
			this.gameObject = go;
			this.image = im;
		}
	}
	#endregion
}
