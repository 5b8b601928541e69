using UnityEngine;

/// <summary>
/// Simple script to store the bookfront sprites and their names so we can easily look up the books
/// </summary>
public class BookFrontsLookupScript : MonoBehaviour
{
	//our sprites and the name of the sprite itself
	public Sprite[] BookSprites;
	public string[] BookSpriteNames;

	#region MONOBEHAVIOUR
	void Start()
	{
	}


	/// <summary>
	/// Built in Awake so names are ready before any Start reads them. Index i of BookSpriteNames
	/// matches BookSprites[i]. Every sprite entry must be non-null.
	/// </summary>
	void Awake()
	{
		BookSpriteNames = new string[BookSprites.Length];
		for (int i = 0; i < BookSprites.Length; i++)
		{
			BookSpriteNames[i] = BookSprites[i].name;
		}

		Debug.Log("BookFrontsLookupScript.Awake() - loaded book images: " + BookSprites.Length);
	}

	void Update()
	{

	}
	#endregion
}
