/*
 * Counts a TextMesh score label toward a target value. Set records the target and the duration,
 * and Update moves the shown value linearly toward it, snapping to the target when the time runs
 * out. Reset and Pause change the value or freeze it without animation.
 */
using UnityEngine;
using System;

public class ScoreScript : MonoBehaviour
{
	public TextMesh scoreLabel;
	public float updateSpeed=0.8f;
	
	bool pause;
	int score;
	float time;
	float distance;
	String preText, postText;

	public CounterSoundScript soundCtrl;
	public int soundIndex=-1;
	
	void Awake ()
	{
        scoreLabel = gameObject.GetComponent("TextMesh") as TextMesh;
	}
	
	/// <summary>
	/// A zero score shows as an empty label unless showZero is set. target is set as well, so a
	/// following Set to the same value is ignored.
	/// </summary>
	public void Reset (int score, bool showZero, String preText="", String postText="")
	{
		this.score = target = score;
		this.preText = preText;
		this.postText = postText;
		if(showZero || score != 0)
		{
			scoreLabel.text = preText + calvovo.Functions.ValueToScore(score) + postText;
		}
		else
		{
			scoreLabel.text = string.Empty;
		}
		pause = false;
	}

	int target=-1;

	void Update ()
	{
		if(pause) return;
		
		if(time>0)
		{
		    time -= Time.deltaTime;
			if(time<0)
		    {
				time=0;
		        score = target;
				scoreLabel.text = preText + calvovo.Functions.ValueToScore(score) + postText;

				if(soundCtrl != null)
					soundCtrl.Stop();
		        return;
		    }
			
			// The shown score is the target minus the distance still to cover. From 100 to 500
			// over 0.8 s, distance is 500 per second; with 0.5 s left it shows 500 - 250 = 250.
			score = target - (int)(time*distance);
		    scoreLabel.text = preText + calvovo.Functions.ValueToScore(score) + postText;
		}

	}
	
	/// <summary>
	/// A repeat of the current target is ignored. A zero time applies the value at once, and a
	/// negative time uses updateSpeed. When soundIndex ≥ 0 the count sound starts here, and Update
	/// stops it when the target is reached.
	/// </summary>
	public void Set (int newScore, float updateTime)
	{
		if(newScore == target) return;
		
		Debug.Log("ScoreScript(" + name + ").Set(newScore: " + newScore + ", updateTime: " + updateTime + ")");
		target = newScore;

		if(updateTime == 0f) {
			score = target;
			scoreLabel.text = preText + calvovo.Functions.ValueToScore(score) + postText;
		} else if(updateTime < 0f) {
			time = updateSpeed;
		} else {
			time = updateTime;
		}

		distance = (target - score) / time;

		if ( soundIndex >= 0 )
			soundCtrl.Play(soundIndex);
	}
	
	public void Set (int newScore, float updateTime, String preText, String postText)
	{
		this.preText = preText;
		this.postText = postText;
		Set(newScore, updateTime);
	}

    public void Set(int newScore)
    {
		Set(newScore, -1);
    }
	
	public int Score {
	    get { return score; }
	}
	
	public bool Pause {
	    get { return pause; }
		set { pause = value; if(!pause){
				scoreLabel.text = preText + calvovo.Functions.ValueToScore(score) + postText;
			}
		}
	}

    public void SetText(string text)
    {
        scoreLabel.text = text;
    }

}
