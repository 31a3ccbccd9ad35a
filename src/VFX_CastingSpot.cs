/*
 * Switches a casting-spot marker between a normal and a highlighted look and shows a bonus label.
 * Awake shows the normal arrow and circle and hides the highlighted ones and the label. BonusOnOff
 * shows the label only if IsBonus was set beforehand.
 */
using UnityEngine;

public class VFX_CastingSpot : MonoBehaviour
{

	public GameObject	_Arrow_Sprite;
	public GameObject	_SpotCircle_grp;
	
	public GameObject	_ArrowOn_Sprite;
	public GameObject	_SpotCircleOn_grp;
	
	public GameObject	_LabelFrame_Sprite;
	
	int					m_iKind;
	
	bool				_isBonus = false;
	
	
	public bool IsBonus
	{
		get { return _isBonus; }
		set { _isBonus = value; }
	}
	
	
	public int BonusKind
	{
		get { return m_iKind; }
		set { m_iKind = value; }
	}
	
	
	void Awake()
	{
		_Arrow_Sprite.SetActive( true );
		_SpotCircle_grp.SetActive( true );

		_ArrowOn_Sprite.SetActive( false );
		_SpotCircleOn_grp.SetActive( false );
		
		_LabelFrame_Sprite.SetActive( false );
	}
	
	
	/// <summary>
	/// True shows the highlighted pair and hides the normal pair; false does the reverse.
	/// </summary>
	public void SetSpotPos( bool flag )
	{
		if( flag )
		{
			_ArrowOn_Sprite.SetActive( true );
			_SpotCircleOn_grp.SetActive( true );

			_Arrow_Sprite.SetActive( false );
			_SpotCircle_grp.SetActive( false );
		}
		else
		{
			_ArrowOn_Sprite.SetActive( false );
			_SpotCircleOn_grp.SetActive( false );
			
			_Arrow_Sprite.SetActive( true );
			_SpotCircle_grp.SetActive( true );
		}
	}
	
	
	public void	BonusOnOff()
	{
		_LabelFrame_Sprite.SetActive( _isBonus );
	}
	
	
	public void SetActive( bool flag )
	{
		gameObject.SetActive( flag );
	}
	
	public void SetInfo( int kind )
	{
		BonusKind = kind;
		
		// For kind 3 the label sprite becomes "cs_icon3".
		_LabelFrame_Sprite.GetComponent<UISprite>().spriteName = "cs_icon" + kind;
	}
}
