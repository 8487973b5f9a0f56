/*
 * Fills the attached UI Text with a string from the LocManager singleton, keyed by locID when
 * positive and by locType otherwise. Each setter stores a new key and redraws at once, and Start
 * and OnEnable redraw on activation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UGUILocText : MonoBehaviour {
	public int locID;
	public CommonTextKey locType;


	public void UpdateText() {
		string text = string.Empty;

		// A locID of 0 or below falls back to locType; a positive locID is cast to CommonTextKey
		// and wins.
		if ( locID > 0 ){
			text = LMMonoSingleton<LocManager>.GetInstance().GetText( (CommonTextKey)locID );
		}else {
			text = LMMonoSingleton<LocManager>.GetInstance().GetText( locType );
		}
		if ( text != null && text.Length > 0 ) {
			// Each "<br>" becomes a newline; null or empty text clears the label.
			GetComponent<Text>( ).text = text.Replace( "<br>" , "\n" );
		} else {
			GetComponent<Text>( ).text = string.Empty;
		}
	}

	void OnEnable( ) {
		UpdateText( );
	}

	public void RefreshText( ) {
		string text = string.Empty;

		if ( locID > 0 ) {
			text = LMMonoSingleton<LocManager>.GetInstance( ).GetText( (CommonTextKey)locID );
		} else {
			text = LMMonoSingleton<LocManager>.GetInstance( ).GetText( locType );
		}
		if ( text != null && text.Length > 0 ) {
			GetComponent<Text>( ).text = text.Replace( "<br>" , "\n" );
		} else {
			GetComponent<Text>( ).text = string.Empty;
		}
	}
	void Refresh( ) {
		UpdateText( );
	}
	public void SetLocID( int n ) {
		locID = n;
		UpdateText( );
	}
	public void SetLocIDByType( CommonTextKey key ) {
		locID = (int)key;
		UpdateText( );
	}
	void Reload( ) {
		UpdateText( );
	}
	public void ChangeLocType( CommonTextKey n ) {
		locID = (int)n;
		UpdateText( );
	}
	public void ChangeLocID( int n ) {
		locID = n;
		UpdateText( );
	}
	void Start( ) {
		UpdateText( );
	}
}
