/*
 * Test helper that builds a CAvatar on demand and exposes static name tables for avatar parts and
 * per-sex prefixes. CreateAvatar creates the CAvatar only on the first call, so later calls keep
 * the first sex. Each call destroys the previous avatar before creating a new one.
 */
using UnityEngine;

public class TestAvatar : MonoBehaviour
{
	private GameObject temp;

	private CAvatar mAvatar;

	private TestAvatar mTestAvatar;

	public static string[] c_AvatarPart = new string[]
	{
		"Default",
		"Skeleton",
		"Top",
		"Upperarm",
		"Forearm",
		"Glove",
		"Bottom",
		"Thigh",
		"Calf",
		"Boot",
		"Head",
		"Eyeball",
		"Hair"
	};

	public static string[] c_AvatarSexpre = new string[]
	{
		"MP",
		"FP",
		"AO"
	};

	public static string[] c_AvatarSex = new string[]
	{
		"male",
		"female",
		"AO"
	};

	public static string[] c_AvatarSkeleteon = new string[]
	{
		"maleSkeleton",
		"femaleSkeleton",
		"AO"
	};

	private void Start()
	{
	}

	public void CreateAvatar(int sex)
	{
		GameObject lightObj = GameObject.Find("Directional light");
		this.mTestAvatar = lightObj.GetComponent<TestAvatar>();
		if (this.mAvatar == null)
		{
			this.mAvatar = new CAvatar(sex);
		}
		this.mAvatar.DestoryAvatar();
		this.mAvatar.CreateAvatar();
	}

	public void UpdateAvatarPart(int avatarid)
	{
	}

	public void PutOff(int avatarid)
	{
		this.mAvatar.PutOff();
	}

	private void Update()
	{
	}
}
