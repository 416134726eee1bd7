/*
 * Checks that the restore definitions parse from hashtables shaped like decoded JSON, where each
 * number arrives as a double, and that game data and purchases survive ToHash then Parse. A small
 * dated message is used to check parsing of types and sorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// hashtables as a JSON decoder hands them over: numbers as double
public class RestoreManagerTests {
	[Fact]
	public void ButtonAndTextListsParse() {
		ArrayList buttons = new ArrayList {
			new Hashtable { { "name", "spin" }, { "bgurl", "spin.png" }, { "x", 10.0 }, { "y", 20.0 }, { "w", 64.0 }, { "h", 32.0 } },
			new Hashtable { { "name", "bet" } },
		};
		// An entry with only a name still yields a definition, so both entries count.
		List<ButtonDef> b = ButtonDef.Parse( buttons );
		Assert.Equal( 2, b.Count );
		// The bgurl value ends up in actionName; x and y become position, w and h dimension.
		Assert.Equal( "spin.png", b[ 0 ].actionName );
		Assert.Equal( new Vector2( 10, 20 ), b[ 0 ].position );
		Assert.Equal( new Vector2( 64, 32 ), b[ 0 ].dimension );
		Assert.Equal( "bet", b[ 1 ].buttonName );

		ArrayList texts = new ArrayList {
			new Hashtable { { "name", "win" }, { "text", "WIN" }, { "x", 1.0 }, { "align", "left" }, { "fontsize", 20.0 } },
			new Hashtable { { "align", "right" } },
		};
		List<TextDef> t = TextDef.Parse( texts );
		Assert.Equal( "WIN", t[ 0 ].text );
		Assert.Equal( 1.0f, t[ 0 ].position.x );
		Assert.Equal( TextAnchor.MiddleLeft, t[ 0 ].alignment );
		Assert.Equal( 20, t[ 0 ].fontSize );
		// Without a fontsize the size falls back to 14.
		Assert.Equal( TextAnchor.MiddleRight, t[ 1 ].alignment );
		Assert.Equal( 14, t[ 1 ].fontSize );
	}

	[Fact]
	public void GameDataAndPurchasesGoThroughAHashAndBack() {
		// Nine distinct values catch any two fields swapped in the round trip.
		Hashtable gh = new GameDataDef( 1, 2, 3, 4, 5, 6, 7, 8, 9 ).ToHash();
		GameDataDef g = GameDataDef.Parse( gh );
		Assert.Equal( "GameDataDef", gh[ "datatype" ] );
		Assert.Equal( new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 },
			new[] { g.sessionspins, g.sessionwon, g.sessionwagered, g.sessionTimeSeconds, g.curcredits, g.curbetamt, g.coinin, g.coinout, g.numAdClicks } );

		// 86400000 ms is 24 × 60 × 60 × 1000, one day after the Unix epoch, so the time reads as 2
		// January 1970.
		Hashtable ph = new PurchaseDef( 86400000, "order", "product", "token" ).ToHash();
		PurchaseDef p = PurchaseDef.Parse( ph );
		Assert.Equal( "PurchaseDef", ph[ "datatype" ] );
		Assert.Equal( new DateTime( 1970, 1, 2 ).ToString(), p.purchaseTime );
		Assert.Equal( new[] { "order", "product", "token" }, new[] { p.orderId, p.productId, p.purchaseToken } );
	}

	/// <summary>
	/// Only the date matters here; the name is that date as text.
	/// </summary>
	class DatedMessage : MessageDef {
		DateTime when;

		public DatedMessage( DateTime when_ ) {
			when = when_;
		}

		public override EType GetType() {
			return EType.ET_ad;
		}

		public override string GetName() {
			return when.ToString();
		}

		public override DateTime GetDateTime() {
			return when;
		}

		public override bool RequiresIAP() {
			return false;
		}
	}

	[Fact]
	public void MessagesParseTheirTypeAndSortByDate() {
		DatedMessage march = new DatedMessage( new DateTime( 2026, 3, 1 ) );
		DatedMessage january = new DatedMessage( new DateTime( 2026, 1, 1 ) );
		Assert.Equal( MessageDef.EType.ET_bonus, march.ParseType( "ET_bonus" ) );
		// The string "9" gives ET_invalid.
		Assert.Equal( MessageDef.EType.ET_invalid, march.ParseType( "9" ) );

		List<MessageDef> messages = new List<MessageDef> { march, january };
		// Sort uses MessageDef's own comparison, which puts the earlier date first.
		messages.Sort();
		Assert.Equal( new MessageDef[] { january, march }, messages );
	}
}
