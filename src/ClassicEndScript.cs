/*
 * Drives the end-of-game summary panel. SetScore stores the values, Reset and ResetLevel prepare
 * the labels and level icons, and Show queues timed callbacks through the object controller. The
 * player list, score, orbs, rows and level progress then appear in turn between 1.5 and 4.7
 * seconds. Score and player list update only at game over, while the orb and row labels are first
 * reset to their final values when it is not game over.
 */
using UnityEngine;
using calvovo;

public class ClassicEndScript : MonoBehaviour
{	
	/// <summary>
	/// Levels per icon; progress is counted in blocks of this size.
	/// </summary>
	const int LevelScore = 18;
	
	public AudioClip orbShowEffect;
	
	public AppController appCtrl;
	public ObjectController objectCtrl;
	
	public ScoreScript orbsLabel;
	public ScoreScript rowsLabel;
	public BlastLabel endgameScoreLabel;
	
	public ScoresPanelScript scrollList;
	public GameObject scoreBubble;
	
	public AudioClip missionSound;
	public ScoreScript levelStatus;
	
	private int levelInfo;
	public SpriteRenderer[] levelIcons;
	
	
	private bool ending = false;
	
	
	private int score;
	private int orbs;
	private int rows;	
	
	public void Reset()
	{
		orbs = 0;
		rows = 0;
		
		orbsLabel.Reset( orbs, true, "", "" );
		rowsLabel.Reset( rows, true, "", "" );
		
		endgameScoreLabel.Reset( "" );
	}
	
	public void ResetLevel()
	{
		int levels = AppController.Default.Levels;
		// Index of the icon being filled. For example, 40 levels gives 40 / 18 = 2, and (40 % 18)
		// * 100 / 18 = 22 percent is shown on that icon.
		levelInfo = levels / LevelScore;
		
		if( levelInfo < levelIcons.Length )
		{
			levelStatus.transform.parent = levelIcons[ levelInfo ].transform;
			levelStatus.transform.localPosition = Vector3.up * 0.95f;
			levelStatus.Reset( levels % LevelScore * 100 / LevelScore, true, "", "%" );
		}
		else
		{
			levelStatus.gameObject.SetActive( false );
		}
		
		for( int i = 0; i < levelInfo; i++ )
		{
			levelIcons[ i ].color = new Color( 1, 1, 1, 1 );
		}
		// Icons from the current index up to index 4 are drawn half transparent.
		for( int i = levelInfo; i < 5; i++ )
		{
			levelIcons[ i ].color = new Color( 1, 1, 1, 0.5f );
		}
		
	}
	
	public void SetScore( int score, int orbs, int rows )
	{		
		this.score = score;
		this.orbs = orbs;
		this.rows = rows;
	}
	
	public int Score { get { return score; } }
	
	public void Show()
	{				
		objectCtrl.CallBack( gameObject, "UpdateScore", 1.8f );
		objectCtrl.CallBack( gameObject, "UpdateOrbs", 2.6f );
		objectCtrl.CallBack( gameObject, "UpdateRows", 3.5f );		
		objectCtrl.CallBack( gameObject, "UpdateLevelStatus", 4.7f );
		
		scrollList.WillShow();
		objectCtrl.CallBack( gameObject, "UpdatePlayers", 1.5f );
	}
	
	void UpdateScore()
	{			
		if( ! AppController.Default.IsAtGameOver ) return;
		
		endgameScoreLabel.Show( Functions.ValueToScore( score ), 0f );
	}
		
	void UpdateOrbs()
	{			
		if( !AppController.Default.IsAtGameOver )
		{
			orbsLabel.Reset( orbs, true, "", "" ); 
		}
		orbsLabel.Set( orbs );
	}
	
	void UpdateRows()
	{	
		if( !AppController.Default.IsAtGameOver )
		{
			rowsLabel.Reset( rows, true, "", "" ); 
		}
		rowsLabel.Set( rows );
	}
	
	void UpdateLevelStatus()
	{
		// Levels reached inside the current block. Reaching 18 means the block filled since
		// ResetLevel, so the icon gets an explosion and then turns fully opaque.
		int levels = AppController.Default.Levels - levelInfo * LevelScore;
		levelStatus.Set( levels * 100 / LevelScore, 0.4f, "", "%" );
		
		
		if( levels == LevelScore )
		{
			ObjectController.Default.CallBack( gameObject, "LevelIconEffect", 0.4f );
		}
	}
	
	void LevelIconEffect()
	{
		Animator anim = EffectController.Default.CreateEffect( EffectController.EffectTypes.Explosion,
		                                                      EffectController.EffectColors.Black,
		                                                      levelIcons[ levelInfo ].transform.position + Vector3.back * 0.1f );
		anim.transform.parent = levelIcons[ levelInfo ].transform;
		
		SoundController.Default.PlayClip( SoundController.Default.orbExplosion );
		ObjectController.Default.CallBack( gameObject, "UpdateLevelIcon", 0.1f );
	}
	
	void UpdateLevelIcon()
	{
		levelIcons[ levelInfo ].color = new Color( 1, 1, 1, 1 );
	}
	
	void UpdatePlayers()
	{	
		if( !AppController.Default.IsAtGameOver ) return;
		
		scrollList.Enable( true );
	}
}
