/*
 * Defines the records behind a screen layout and its outgoing reports: button and text definitions
 * are read from hashtables keyed by short field names, and two payload types turn game statistics
 * and purchase details back into hashtables for posting. Each parser starts from a default object
 * and overwrites only the keys present, so missing keys keep their defaults. Both payload types
 * add a "datatype" entry naming their class and expose a URL taken from a static field that
 * callers set. A base for dated messages lets a list of them sort by date.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Wraps one Vector2 whose components can be read from a hashtable.
/// </summary>
public class Vec2Def {
	private Vector2 vec = Vector2.zero;	
	public Vec2Def() {}
	public Vec2Def( Vector2 v ) {
		vec = v;	
	}
	/// <summary>
	/// Unlike the other parsers here, the values must be strings and are converted with
	/// Single.Parse, so "1.5" gives 1.5, and text that is not a number throws FormatException.
	/// </summary>
	public static Vec2Def Parse( Hashtable hash ) {
		Vec2Def oRet = new Vec2Def();	
		if(
			hash.ContainsKey( "x" ) ) {
			string word = ( string ) hash[ "x" ];	
			oRet.vec.x = Single.Parse( word );	
		}
		if(
			hash.ContainsKey( "y" ) ) {
			string word = ( string ) hash[ "y" ];	
			oRet.vec.y = Single.Parse( word );	
		}
		
		
		return oRet;	
	}
}

/// <summary>
/// Describes one button: its name, an action string, a position and a size.
/// </summary>
public class ButtonDef {
	public string buttonName = string.Empty;
	public string actionName = string.Empty;
	public Vector2 position = Vector2.zero;
	public Vector2 dimension = Vector2.zero;
	
	public ButtonDef( string name, string actionName_, Vector2 pos, Vector2 dim ) {
		buttonName = name;
		actionName = actionName_;
		position = pos;
		dimension = dim;
	}
	public ButtonDef() {
	}
	
	public static ButtonDef Parse( Hashtable bHash ) {
		ButtonDef retButtonDef = new ButtonDef();
		if( bHash.ContainsKey("name") ) {
			retButtonDef.buttonName = ( string ) bHash["name"];
		}
		if( bHash.ContainsKey("bgurl") ) {
			// The action string is read from the "bgurl" key.
			retButtonDef.actionName = ( string ) bHash["bgurl"];
		}
		if( bHash.ContainsKey( "x" ) ) {
			// The double cast unboxes, so the value must be a boxed double; a boxed int or a
			// string throws InvalidCastException.
			retButtonDef.position.x = ( float ) ( double ) bHash["x"];
		}
		if( bHash.ContainsKey( "y" ) ) {
			retButtonDef.position.y = ( float ) ( double ) bHash[ "y" ];
		}
		if( bHash.ContainsKey( "w" ) ) {
			retButtonDef.dimension.x = ( float ) ( double ) bHash[ "w" ];
		}
		if( bHash.ContainsKey( "h" ) ) {
			retButtonDef.dimension.y = ( float ) ( double ) bHash[ "h" ];
		}
		
		return retButtonDef;
	}
	
	/// <summary>
	/// Builds one ButtonDef for each element, in list order.
	/// </summary>
	public static List<ButtonDef> Parse( ArrayList al ) {
		List<ButtonDef> retList = new List<ButtonDef>();
		for( int i = 0; i < al.Count; ++i ) {
			// Each element must be a Hashtable, or the cast throws.
			Hashtable hash = ( Hashtable ) al[i];
			ButtonDef newButtonDef = Parse( hash );
			retList.Add( newButtonDef );
		}
		return retList;
	}
}

/// <summary>
/// Describes one text label: its name and content, position, size, alignment and font size, which
/// defaults to 14.
/// </summary>
public class TextDef {
	public string textName = string.Empty;
	public string text = string.Empty;
	public Vector2 position = Vector2.zero;
	public Vector2 dimension = Vector2.zero;
	public TextAnchor alignment = TextAnchor.MiddleCenter;
	public int fontSize = 14;

	
	public TextDef( string textName_, string text_, Vector2 pos, Vector2 dim) {
		textName = textName_;
		text = text_;
		position = pos;
		dimension = dim;
	}
	public TextDef() {
	}
	
	public static TextDef Parse( Hashtable bHash ) {
		TextDef retTextDef = new TextDef();
		if( bHash.ContainsKey("name") ) {
			retTextDef.textName = ( string ) bHash["name"];
		}
		if( bHash.ContainsKey("text") ) {
			retTextDef.text = ( string ) bHash["text"];
		}
		if( bHash.ContainsKey( "x" ) ) {
			retTextDef.position.x = ( float ) ( double ) bHash["x"];
		}
		if( bHash.ContainsKey( "y" ) ) {
			retTextDef.position.y = ( float ) ( double ) bHash[ "y" ];
		}
		if( bHash.ContainsKey( "w" ) ) {
			retTextDef.dimension.x = ( float ) ( double ) bHash[ "w" ];
		}
		if( bHash.ContainsKey( "h" ) ) {
			retTextDef.dimension.y = ( float ) ( double ) bHash[ "h" ];
		}
		// Only "center", "left" and "right" are recognised, and the comparison is case-sensitive;
		// any other value leaves the default MiddleCenter.
		if( bHash.ContainsKey( "align" ) ) {
			string alignment = ( string ) bHash[ "align" ];
			if( alignment == "center" ) {
				retTextDef.alignment = TextAnchor.MiddleCenter;
			}
			if( alignment == "left" ) {
				retTextDef.alignment = TextAnchor.MiddleLeft;
			}
			if( alignment == "right" ) {
				retTextDef.alignment = TextAnchor.MiddleRight;
			}
		}
		if( bHash.ContainsKey( "fontsize" ) ) {
			// The int cast drops the fraction, so 14.7 becomes 14.
			retTextDef.fontSize = ( int ) ( double ) bHash[ "fontsize" ];
		}

		
		return retTextDef;
	}
	
	/// <summary>
	/// Builds one TextDef for each element, in list order; each element must be a Hashtable.
	/// </summary>
	public static List<TextDef> Parse( ArrayList al ) {
		List<TextDef> retList = new List<TextDef>();
		for( int i = 0; i < al.Count; ++i ) {
			Hashtable hash = ( Hashtable ) al[i];
			TextDef newTextDef = Parse( hash );
			retList.Add( newTextDef );
		}
		return retList;
	}
}

/// <summary>
/// Base for data sent to a server: a subclass supplies its fields as a hashtable and the URL they
/// go to.
/// </summary>
public abstract class PostDef {
	
	protected PostDef() {
	}
	abstract public Hashtable ToHash();
	abstract public string Url{ get; }	
}

/// <summary>
/// Session and machine statistics, all held as doubles.
/// </summary>
public class GameDataDef : PostDef {
	/// <summary>
	/// Shared by every instance and returned by Url, so it must be set before any payload is sent,
	/// or Url returns null.
	/// </summary>
	public static string urlString;
	
	public double sessionspins;
	public double sessionwon;
	public double sessionwagered;
	public double sessionTimeSeconds;
	
	public double curcredits;
	public double curbetamt;
	public double coinin;
	public double coinout;
	public double numAdClicks;
	
	public GameDataDef( double sessionspins_, double sessionwon_, double sessionwagered_, double sessionTimeSeconds_, double curcredits_, double curbetamt_, double coinin_, double coinout_, double numAdClicks_ ) {
		sessionspins = sessionspins_;
		sessionwon = sessionwon_;
		sessionwagered = sessionwagered_;
		sessionTimeSeconds = sessionTimeSeconds_;

		curcredits = curcredits_;
		curbetamt = curbetamt_;
		coinin = coinin_;
		coinout = coinout_;
		numAdClicks = numAdClicks_;
	
	}
	public GameDataDef() {
		coinin = coinout = sessionspins = sessionwon = sessionwagered = sessionTimeSeconds = curcredits = curbetamt = numAdClicks = 0;
	}
	
	public override Hashtable ToHash() {
		Hashtable hash = new Hashtable();
		hash.Add( "sessionspins", sessionspins );
		hash.Add( "sessionwon", sessionwon );
		hash.Add( "sessionwagered", sessionwagered );
		hash.Add( "sessionTimeSeconds", sessionTimeSeconds );
		hash.Add( "curcredits", curcredits );
		hash.Add( "curbetamt", curbetamt );
		hash.Add( "coinin", coinin );
		hash.Add( "coinout", coinout );
		hash.Add( "numAdClicks", numAdClicks );
		// Adds the class's type name so the receiver can tell payload kinds apart; Parse ignores
		// this key.
		hash.Add( "datatype", this.GetType().ToString() );
		return hash;
	}
	
	/// <summary>
	/// Each present value must be a boxed double, or the cast throws.
	/// </summary>
	public static GameDataDef Parse( Hashtable ht ) {
		GameDataDef retDef = new GameDataDef();
		if( ht.ContainsKey( "sessionspins" ) ) { 
			retDef.sessionspins = ( double ) ht[ "sessionspins" ];
		}
		if( ht.ContainsKey( "sessionwon" ) ) { 
			retDef.sessionwon = ( double ) ht[ "sessionwon" ];
		}
		if( ht.ContainsKey( "sessionwagered" ) ) { 
			retDef.sessionwagered = ( double ) ht[ "sessionwagered" ];
		}
		if( ht.ContainsKey( "sessionTimeSeconds" ) ) { 
			retDef.sessionTimeSeconds = ( double ) ht[ "sessionTimeSeconds" ];
		}
		
		if( ht.ContainsKey( "curcredits" ) ) { 
			retDef.curcredits = ( double ) ht[ "curcredits" ];
		}
		if( ht.ContainsKey( "curbetamt" ) ) { 
			retDef.curbetamt = ( double ) ht[ "curbetamt" ];
		}
		if( ht.ContainsKey( "numAdClicks" ) ) { 
			retDef.numAdClicks = ( double ) ht[ "numAdClicks" ];
		}
		if( ht.ContainsKey( "coinin" ) ) { 
			retDef.coinin = ( double ) ht[ "coinin" ];
		}
		if( ht.ContainsKey( "coinout" ) ) { 
			retDef.coinout = ( double ) ht[ "coinout" ];
		}
		return retDef;
	}
			
	override public string Url {
		get{ return urlString; }
	}
		
}

/// <summary>
/// Purchase record whose time is kept as formatted text rather than a number.
/// </summary>
public class PurchaseDef : PostDef {
	public static string urlString;
	
	public string purchaseTime;
	public string orderId;
	public string productId;
	public string purchaseToken;
	
	/// <summary>
	/// The long argument is milliseconds since the Unix epoch and is formatted to a string at
	/// construction.
	/// </summary>
	public PurchaseDef( long t_, string orderId_, string productId_, string purchaseToken_ ) {
		purchaseTime = unixToDateTime( t_ );
		orderId = orderId_;
		productId = productId_;
		purchaseToken = purchaseToken_;
	}
	public PurchaseDef() {
	}
	
	public override Hashtable ToHash() {
		Hashtable hash = new Hashtable();
		hash.Add( "time", purchaseTime );
		hash.Add( "orderId", orderId );
		hash.Add( "productId", productId );
		hash.Add( "purchaseToken", purchaseToken );
		hash.Add( "datatype", this.GetType().ToString() );
		return hash;
	}
	
	/// <summary>
	/// Adds the count to midnight on 1 January 1970 and formats the result with the current
	/// culture, so 1000 becomes the date at 00:00:01. The DateTime has an unspecified kind, so the
	/// text carries no time zone.
	/// </summary>
	static string unixToDateTime( long msSinceEpoch ) {
		DateTime retDateTime = new DateTime( 1970, 1, 1 ).AddMilliseconds( msSinceEpoch );
		return retDateTime.ToString();
	}
	
	/// <summary>
	/// Copies the stored time string as it is, without converting it back to milliseconds.
	/// </summary>
	public static PurchaseDef Parse( Hashtable ht ) {
		PurchaseDef retDef = new PurchaseDef();
		if( ht.ContainsKey( "time" ) ) { 
			retDef.purchaseTime = ( string ) ht[ "time" ];
		}
		if( ht.ContainsKey( "orderId" ) ) { 
			retDef.orderId = ( string ) ht[ "orderId" ];
		}
		if( ht.ContainsKey( "productId" ) ) { 
			retDef.productId = ( string ) ht[ "productId" ];
		}
		if( ht.ContainsKey( "purchaseToken" ) ) { 
			retDef.purchaseToken = ( string ) ht[ "purchaseToken" ];
		}
		return retDef;
	}
			
	override public string Url {
		get{ return urlString; }
	}
		
}

/// <summary>
/// Base for dated messages; CompareTo orders them by GetDateTime, so sorting a list puts the
/// earliest first.
/// </summary>
public abstract class MessageDef : IComparable {
	protected MessageDef() {}
	/// <summary>
	/// Enum.Parse throws ArgumentException for a name that isn't a member. The IsDefined check
	/// catches numeric text such as "7", which parses to a value outside the enum and is then
	/// mapped to ET_invalid.
	/// </summary>
	public EType ParseType( string s ) {
		EType t = (EType  ) Enum.Parse( typeof( EType ), s );
        if( !Enum.IsDefined( typeof( EType ), t ) ) {
        	t = EType.ET_invalid;
        }
        return t;
	}
	
	public enum EType {
		ET_invalid = 0,
		ET_ad,
		ET_bonus,
  		ET_settings,
	}

	abstract public EType GetType();
	
	abstract public string GetName();
	abstract public DateTime GetDateTime();
	/// <summary>
	/// Defaults to an empty array when a message needs no images.
	/// </summary>
	virtual public string[] GetImagesToLoad() {
		List<string> l = new List<string>();
		return l.ToArray();
	}
	/// <summary>
	/// An argument that is not a MessageDef throws InvalidCastException, and null throws
	/// NullReferenceException when its date is read.
	/// </summary>
	public int CompareTo( object o ) {
		MessageDef pOther = ( MessageDef ) o;
		return this.GetDateTime().CompareTo( pOther.GetDateTime() );
	}
	
	abstract public bool RequiresIAP();
}
