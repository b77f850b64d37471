/*
 * Renders one guild boss battle record per page. The left grid gets a damage-meter card for each
 * party slot, and the right panel shows the boss, its level and its totals. InitPopup copies the
 * records, caches the paging widgets and the spine prefab, then calls UpdateData. UpdateData
 * refreshes the paging buttons and redraws both panels through UpdateAttackData and
 * UpdateBossData. Message moves _index by one and repeats that redraw, so InitPopup must run
 * before any button press. Every bar on a page is scaled against the single largest attack, damage
 * or heal value on that page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pages through recorded boss battles one at a time; _index selects the entry of _battleRecordList that is
/// shown, and the Up and Down buttons move it.
/// </summary>
public class PopupGuildBossBattleResultDamageMeter : PopupBase
{
	/// <summary>
	/// Spine prefab loaded once in InitPopup and instantiated again for every party card and for
	/// the boss on each redraw.
	/// </summary>
	private GameObject _prefabSpine;
	/// <summary>
	/// Background sprite handed to every spine's Init call.
	/// </summary>
	private UISprite _spineTarget;
	/// <summary>
	/// Stays within 0 to Count - 1 while records exist, because Message refuses to step past either
	/// end.
	/// </summary>
	private int _index = 0;
	private GameObject _upBtn = null;
	private GameObject _upDisableBtn = null;
	private UILabel _upLabel = null;
	private GameObject _downBtn = null;
	private GameObject _downDisableBtn = null;
	private UILabel _downLabel = null;
	private GameObject _noBattle = null;

	/// <summary>
	/// Holds its own list of the caller's records, so adding to or removing from the caller's list
	/// afterwards does not change paging.
	/// </summary>
	private List< GetGuildNewBossBattleRecordPramOutPutData > _battleRecordList = new List< GetGuildNewBossBattleRecordPramOutPutData >();
	/// <summary>
	/// Rebuilt for the current page with one entry per party slot, five in total, empty slots
	/// included.
	/// </summary>
	private List< RecordData > _recordDataList = new List< RecordData >();

	public void InitPopup( List< GetGuildNewBossBattleRecordPramOutPutData > dataList )
	{
		_battleRecordList.Clear();
		_battleRecordList.AddRange( dataList );

		_upBtn = transform.Find( "RightInfo" ).Find( "Condition" ).Find( "Up" ).gameObject;
		_upDisableBtn = transform.Find( "RightInfo" ).Find( "Condition" ).Find( "UpDisable" ).gameObject;
		_upLabel = transform.Find( "RightInfo" ).Find( "Condition" ).Find( "NextLabel" ).GetComponent< UILabel >();
		_downBtn = transform.Find( "RightInfo" ).Find( "Condition" ).Find( "Down" ).gameObject;
		_downDisableBtn = transform.Find( "RightInfo" ).Find( "Condition" ).Find( "DownDisable" ).gameObject;
		_downLabel = transform.Find( "RightInfo" ).Find( "Condition" ).Find( "BeforeLabel" ).GetComponent< UILabel >();

		_noBattle = transform.Find( "NoBattle" ).gameObject;

		_prefabSpine = ResManager.GetObject( "SpineData/", "Prefab_ObjectSpine" );
		_spineTarget = transform.Find( "Background" ).GetComponent< UISprite >();

		UpdateData();
	}

	private void UpdateData()
	{
		// With no records both buttons are greyed out, each showing its disabled sprite.
		if( _battleRecordList.Count == 0 )
		{
			_upBtn.SetActive( false );
			_upDisableBtn.SetActive( true );
			_upLabel.color = Color.gray;

			_downBtn.SetActive( false );
			_downDisableBtn.SetActive( true );
			_downLabel.color = Color.gray;
		}
		else
		{
			// Example: with 3 records, index 2 disables Up and enables Down, and index 0 does the
			// reverse; with 1 record both are disabled.
			bool up = ( _index < _battleRecordList.Count - 1 ) ? true : false;
			_upBtn.SetActive( up );
			_upDisableBtn.SetActive( ( up == false ) );
			_upLabel.color = ( up == true ) ? Color.white : Color.gray;

			bool down = ( _index > 0 ) ? true : false;
			_downBtn.SetActive( down );
			_downDisableBtn.SetActive( ( down == false ) );
			_downLabel.color = ( down == true ) ? Color.white : Color.gray;
		}

		// Both panels read _battleRecordList[_index], so they must run after _index has settled.
		UpdateAttackData();
		UpdateBossData();
	}

	private void UpdateAttackData()
	{
		// The NoBattle overlay shows only when the list is empty.
		_noBattle.SetActive( _battleRecordList.Count == 0 );
		if( _battleRecordList.Count == 0 )
		{
			return;
		}

		GetGuildNewBossBattleRecordPramOutPutData data = _battleRecordList[ _index ];
		
		Transform left = transform.Find( "LeftInfo" );
		UIGrid grid = left.Find( "Grid" ).GetComponent< UIGrid >();
		// Clears the previous page's cards before new ones are added, so paging never stacks
		// cards.
		Util.RemoveChild( grid.transform, true );

		GameObject prefab = ResManager.GetObject( "Prefab/Object/", "Prefab_BattleResult_DamageMeter_L" );
		GameObject card = null;
		string spineFolder = string.Empty;
		string spineData = string.Empty;
		UISlider bar = null;
		UILabel valueLabel = null;

		_recordDataList.Clear();
		// All five slots are queued even when empty, so zero-id slots still count in
		// CalcRecordMaxValue although they get no card.
		AddRecordData( data._char1, data._char1Atk, data._char1Dam, data._char1Heal );
		AddRecordData( data._char2, data._char2Atk, data._char2Dam, data._char2Heal );
		AddRecordData( data._char3, data._char3Atk, data._char3Dam, data._char3Heal );
		AddRecordData( data._char4, data._char4Atk, data._char4Dam, data._char4Heal );
		AddRecordData( data._char5, data._char5Atk, data._char5Dam, data._char5Heal );

		int maxValue = CalcRecordMaxValue();
		foreach( var recordData in _recordDataList )
		{
			// An id of 0 marks an empty slot.
			if( recordData._char == 0 )
			{
				continue;
			}

			card = NGUITools.AddChild( grid.gameObject, prefab );
			card.name = recordData._char.ToString();

			// Positive ids are looked up as characters, and negative ids as monsters keyed by
			// their absolute value; for example, -35 reads monster 35.
			bool isDesignChar = ( recordData._char > 0 ) ? true : false;
			if( isDesignChar == true )
			{
				DesignCharacter design = TableManager.Instance.GetDesignCharacter( recordData._char );
				spineFolder = design._spineFolder;
				spineData = design._spineData;
			}
			else
			{
				DesignMonster design = TableManager.Instance.GetMonster( Math.Abs( recordData._char ) );
				spineFolder = design._spineFolder;
				spineData = design._spineData;
			}

			GameObject spineObject = NGUITools.AddChild( card.transform.Find( "SpinePosition" ).gameObject, _prefabSpine );
			ObjectSpine spine = spineObject.GetComponent< ObjectSpine >();
			// Party spines are flipped horizontally; the boss spine in UpdateBossData is not.
			spine.SetFlipX( true );
			spine.Init( spineFolder, spineData, ObjectSpine.Animation.idle, _spineTarget );
			spine.SetRenderQValue( 3 );

			bar = card.transform.Find( "Slider1" ).GetComponent< UISlider >();
			// Example: attack 500, damage 1,200 and heal 0 on a page whose maximum is 1,200 give
			// bars of 0.417, 1 and 0. The label shows 500 using N0 formatting with group
			// separators.
			bar.value = ( float )recordData._charAtk / ( float )maxValue;
			valueLabel = bar.transform.Find( "Thumb" ).Find( "Label" ).GetComponent< UILabel >();
			valueLabel.text = string.Format( "{0:N0}", recordData._charAtk );

			bar = card.transform.Find( "Slider2" ).GetComponent< UISlider >();
			bar.value = ( float )recordData._charDam / ( float )maxValue;
			valueLabel = bar.transform.Find( "Thumb" ).Find( "Label" ).GetComponent< UILabel >();
			valueLabel.text = string.Format( "{0:N0}", recordData._charDam );

			bar = card.transform.Find( "Slider3" ).GetComponent< UISlider >();
			bar.value = ( float )recordData._charHeal / ( float )maxValue;
			valueLabel = bar.transform.Find( "Thumb" ).Find( "Label" ).GetComponent< UILabel >();
			valueLabel.text = string.Format( "{0:N0}", recordData._charHeal );
		}

		grid.Reposition();
	}

	private void UpdateBossData()
	{
		// Stays null when there are no records, and every label below then falls back to 0.
		GetGuildNewBossBattleRecordPramOutPutData data = null;
		if( _battleRecordList.Count > 0 )
		{
			data = _battleRecordList[ _index ];
		}

		Transform right = transform.Find( "RightInfo" );
		UILabel label = null;

		Transform spinePosition = right.Find( "SpinePosition" );
		// Removes the previous boss spine; with no data the slot stays empty.
		Util.RemoveChild( spinePosition, true );
		if( data != null )
		{
			GameObject spineObject = NGUITools.AddChild( spinePosition.gameObject, _prefabSpine );
			ObjectSpine spine = spineObject.GetComponent< ObjectSpine >();
			// The boss id is read directly as a monster id, without the sign rule used for party
			// slots.
			DesignMonster designMonster = TableManager.Instance.GetMonster( data._boss );
			spine.Init( designMonster._spineFolder, designMonster._spineData, ObjectSpine.Animation.idle, _spineTarget );
			spine.SetRenderQValue( 3 );
		}

		label = right.Find( "BossLv" ).GetComponent< UILabel >();
		label.text = ( data == null ) ? "0" : data._lv.ToString();

		label = right.Find( "BottomTxt" ).Find( "DealLabel" ).GetComponent< UILabel >();
		label.text = string.Format( TableManager.String( 54118 ), ( data == null ) ? 0 : data._bossAtk );
		label = right.Find( "BottomTxt" ).Find( "DamageLabel" ).GetComponent< UILabel >();
		label.text = string.Format( TableManager.String( 54118 ), ( data == null ) ? 0 : data._bossDam );
		label = right.Find( "BottomTxt" ).Find( "HealLabel" ).GetComponent< UILabel >();
		label.text = string.Format( TableManager.String( 54118 ), ( data == null ) ? 0 : data._bossHeal );

		int point = ( data == null ) ? 0 : data._attackPoint;
		label = right.Find( "BottomTxt" ).Find( "Point" ).GetComponent< UILabel >();
		label.text = string.Format( TableManager.String( 54118 ), point );
	}

	/// <summary>
	/// Packs one slot's four values so the record's five numbered slots can be handled in a single
	/// loop.
	/// </summary>
	private void AddRecordData( int charID, int charAtk, int charDam, int charHeal )
	{
		RecordData data = new RecordData();
		data._char = charID;
		data._charAtk = charAtk;
		data._charDam = charDam;
		data._charHeal = charHeal;

		_recordDataList.Add( data );
	}

	private int CalcRecordMaxValue()
	{
		// Starting at 1 keeps the bar divisor positive even when every value is 0, so all bars
		// then read 0.
		int max = 1;
		foreach( var data in _recordDataList )
		{
			if( max <= data._charAtk ) max = data._charAtk;
			if( max <= data._charDam ) max = data._charDam;
			if( max <= data._charHeal ) max = data._charHeal;
		}

		return max;
	}

	#region RecordData
	/// <summary>
	/// One party slot: _char is the signed id handled in UpdateAttackData, and the other fields are
	/// that slot's totals.
	/// </summary>
	public class RecordData
	{
		public int _char;
		public int _charAtk;
		public int _charDam;
		public int _charHeal;
	}
	#endregion

	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
		else if( btn.transform.name.Equals("Up") == true )
		{
			// Mirrors the button state set by UpdateData, so a press at the last record does
			// nothing.
			if( _index + 1 >= _battleRecordList.Count ) return;
			_index++;
			UpdateData();
		}
		else if( btn.transform.name.Equals("Down") == true )
		{
			if( _index == 0 ) return;
			_index--;
			UpdateData();
		}
	}
}
