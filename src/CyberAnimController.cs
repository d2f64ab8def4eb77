using UnityEngine;

/// <summary>
/// Cycles the Animator's AnimState to a random state every changeAnimTimer seconds.
/// </summary>
public class CyberAnimController : MonoBehaviour
{
	private Animator anim;

	private enum animationType{colins1_00 = 0, colins2_01 = 1, colins3_02 = 2, crab_03 = 3, stomp_04 = 4};
	[SerializeField] private animationType thisAnimType;

	public float changeAnimTimer;
	private float animTimer;

	// Start is called before the first frame update
	void Start()
	{
		anim = GetComponent<Animator>();
		anim.SetInteger("AnimState", (int)thisAnimType);
	}

	// Update is called once per frame
	void Update()
	{
		if(animTimer > -1)
		{
			animTimer += Time.deltaTime;
			if(animTimer > changeAnimTimer)
			{
				animTimer = 0;
				// The int upper bound is exclusive, so 5 lets every state from 0 to 4 be picked.
				int randNum = Random.Range(0, 5);
				thisAnimType = (animationType)randNum;
				anim.SetInteger("AnimState", (int)thisAnimType);
			}
		}

	}
}
