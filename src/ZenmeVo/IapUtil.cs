/*
 * Builds the coin shop and applies purchases. CreateIapButtonList loads Unity IAP's default
 * product catalog and places one IapButtonBuilder per product in a two-column GridListBuilder.
 * Each button is labelled with the product title, a coin count and a yen price. Pressing a button
 * shows a transparent panel. Both the completion and failure callbacks destroy that panel and then
 * show a dialog. On completion, ApplyIapProduct adds coins parsed from the digits of the product
 * title, and an analytics event is posted.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using static UnityEngine.Purchasing.IAPButton;
using UnityEngine.Purchasing.Security;
using System.Text.RegularExpressions;

namespace ZenmeVo
{
	public static class IapUtil
	{
		// IAPにダミーコールしておく
		public static void InitIap()
		{
			// Only the access to Instance matters; the local variable is never read.
			IAPButtonStoreManager iapManager = IAPButtonStoreManager.Instance;
		}

		// 購入処理
		public static void ApplyIapProduct( ProductCatalogItem p )
		{
			int coin;
			// Every non-digit is stripped before parsing. "100 Coins" gives 100 coins, and "1,000"
			// gives 1000. A title with no digits gives an empty string, so TryParse fails and no
			// coins are added.
			if( int.TryParse( Regex.Replace( p.defaultDescription.Title, "[^0-9]", "" ), out coin ) ) {
				SaveUtil.AddCoin( coin );
			}
		}

		// IAPボタンのリストを生成
		public static GameObject CreateIapButtonList( Vector2 pos )
		{
			ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();

			GridListBuilder gb = new GridListBuilder( 2 );
			gb.SetSize( 600f, 560f );
			gb.JustFitSize( true );
			gb.SetPosition( pos );
			gb.SetBgImage( "2d/image/system/window_shop" );
			gb.SetUiSpacing( 25f, 20f );
			gb.SetPadding( 40, 40, 35, 40 );

			foreach( ProductCatalogItem p in catalog.allProducts ) {
				// Declared inside the loop, so each product's callbacks share their own panel
				// variable. The button action sets it, and both purchase callbacks destroy it.
				GameObject panel = null;
				IapButtonBuilder ib = new IapButtonBuilder();
				ib.SetImage( "2d/image/system/shop_coin_window" );
				ib.SetProduct( p.id );
				ib.SetAction(() => {
					PanelBuilder pb = new PanelBuilder();
					pb.SetColor( Color.clear );
					panel = pb.Show();
				} );
				ib.SetOnPurchaseComplete( ( Product product ) => {
					Object.Destroy( panel );
					// Coins are granted before the confirmation dialog and before the analytics
					// event that records the title.
					ApplyIapProduct( p );
					DialogBuilder db = new DialogBuilder( DialogType.Ok, true );
					db.SetText( "コインを購入しました。" );
					db.Show();
					AnalyticsUtil.PostIapCompletedEvent( p.defaultDescription.Title );
				} );
				ib.SetOnPurchaseFailed( ( Product product, PurchaseFailureReason reason ) => {
					Object.Destroy( panel );
					DialogBuilder db = new DialogBuilder( DialogType.Ok, true );
					db.SetText( "コインの購入を取り消しました。" );
					db.Show();
				} );

				TextBuilder tb = new TextBuilder( p.defaultDescription.Title );
				tb.SetFontSize( 25 );
				tb.ResizeForPreffedSize();
				tb.SetPosition( 0, 95 );
				tb.SetColor( 0.50f, 0.25f, 0 );
				tb.SetAlinment( TextAnchor.MiddleCenter );
				ib.SetChild( tb );

				// Uses the same digit stripping as ApplyIapProduct, so the "×100" label matches
				// the coins actually granted.
				tb = new TextBuilder( "×" + Regex.Replace( p.defaultDescription.Title, "[^0-9]", "" ) );
				tb.SetPosition( 85, 7.5f );
				tb.SetPivot( 1, 0.5f );
				tb.SetFontSize( 35 ); 
				tb.SetFontStyle( FontStyle.Italic ); 
				tb.ResizeForPreffedSize();
				tb.SetAlinment( TextAnchor.MiddleRight );
				ib.SetChild( tb );

				// The price label always reads googlePrice.value with a yen sign, whichever store
				// is in use.
				tb = new TextBuilder( "￥" + p.googlePrice.value );
				tb.SetPosition( 0, -65 );
				tb.SetFontSize( 45 );
				tb.SetAlinment( TextAnchor.MiddleCenter );
				tb.ResizeForPreffedSize();
				ib.SetChild( tb );

				gb.AppendBuilder( ib );
			}

			return gb.Show();
		}

		/// <summary>
		/// Convenience overload that places the list at Vector2.zero.
		/// </summary>
		public static GameObject CreateIapButtonList()
		{
			return CreateIapButtonList( Vector2.zero );
		}
	}
}
