using UnityEngine;

/// <summary>
/// Measures frame rate across 17 trials, adding more planes before each trial and averaging 10
/// frames per trial into fpsList.
/// </summary>
public class HardwareTest_script : MonoBehaviour
{
	protected GameObject Root;
	protected int step;
	protected int mode;
	protected int count;
	protected float acc;
	
	protected const int numTrials = 17;
	/// <summary>
	/// Values must rise and there must be numTrials of them. Update adds only the difference from
	/// the previous entry, so trial 11 adds 25-20=5 groups.
	/// </summary>
	protected int[] trialSize = new int[] {1,2,4,6,8,10,12,14,16,18,20,25,30,35,40,45,50};//each successive trial will add enough so that there are this many total objects
	public static int[] fpsList = new int[numTrials];

	public static bool doneWithHardwareTest = false;
	
	// Use this for initialization
	public void Start()
	{
		Root = new GameObject();
		if (!GB.testHardware)
		{
			doneWithHardwareTest = true;
		}
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (!doneWithHardwareTest)
		{
			if (mode==0)
			{//we need to add objects
				// The first trial adds the whole first size, because no earlier entry exists to
				// subtract.
				if (step==0)
					AddNK(trialSize[0]);
				else
					AddNK(trialSize[step]-trialSize[step-1]);						
				mode = 1;
				count = 0;
				acc = 0;
			}
			else
			{//we measure FPS
				// The first measured frame also contains the cost of creating the objects;
				// smoothDeltaTime damps that spike.
				acc += 1/Time.smoothDeltaTime;
				count++;
				if (count >= 10)
				{
					fpsList[step] = (int)(acc/10);
					step++;
					mode = 0;
					if (step >= numTrials)
					{
						doneWithHardwareTest = true;
						// Destroying Root also removes every plane parented under it.
						Destroy(Root);
					}
				}
			}
		}
	}
	
	protected void AddNK(int numK)
	{
		for (int i=0; i < numK; i++)
			Add1K();
	}
	
	/// <summary>
	/// One group adds 5 planes, so the last trial shows 50*5=250 planes.
	/// </summary>
	protected void Add1K()
	{
		for (int i=0; i< 5; i++)
		{
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Plane);
			go.transform.parent = Root.transform;
			go.transform.Translate(0,0,10);
			go.transform.Rotate(-90,0,0);
		}
	}
}
