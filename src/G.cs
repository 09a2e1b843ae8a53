/*
 * A scene component that holds inspector-assigned textures and font assets for splash screens,
 * frames, buttons and text. In Awake it publishes itself through the static A, so other code
 * reaches those assets as G.A.field. Each font pairs a texture with a TextAsset. Each button has
 * three textures, named for its normal, Down and Over looks. gameVersion is static, so it is
 * shared by every instance and holds its value across scene loads.
 */
using UnityEngine;

public class G : MonoBehaviour
{
    public enum GameVersionEnum2 {
        FULL,
        PILOT,
        FREE
    };

    /// <summary>
    /// Starts as FREE on every run until something assigns a different value.
    /// </summary>
    public static G.GameVersionEnum2 gameVersion = G.GameVersionEnum2.FREE;
	
	/// <summary>
	/// A stays null until this component's Awake has run, so code reading G.A from another Awake
	/// may see null, depending on Unity's call order. If several G objects exist, the last one to
	/// run Awake wins.
	/// </summary>
	public static G A;
	
	public Texture2D splashDorveRix;
	public Texture2D splashTimezAttack;
	public Texture2D splashTimezAttackFree;
	public Texture2D splashScratchSeeYouSoon;
	
	public Texture2D optionsFrame;
	public Texture2D mousePointer;
	public Texture2D shellFrame;
	public Texture2D shellFrameTopOnly;
	public Texture2D singleButtonRedBackground;
	public Texture2D robot256x192;
	public Texture2D redMessageFrame;
	public Texture2D savedGamesFrame;
	public Texture2D newGameNameFrame;
	public Texture2D selectedGameFrame;
	
	
	public Texture2D button_Play;
	public Texture2D button_PlayDown;
	public Texture2D button_PlayOver;
	
	public Texture2D button_Tutorial;
	public Texture2D button_TutorialDown;
	public Texture2D button_TutorialOver;
	
	public Texture2D button_Options;
	public Texture2D button_OptionsDown;
	public Texture2D button_OptionsOver;
	
	public Texture2D button_Upgrade;
	public Texture2D button_UpgradeDown;
	public Texture2D button_UpgradeOver;
	
	public Texture2D button_Quit;
	public Texture2D button_QuitDown;
	public Texture2D button_QuitOver;
	
	public Texture2D button_ReallyQuit;
	public Texture2D button_ReallyQuitDown;
	public Texture2D button_ReallyQuitOver;
	
	public Texture2D button_Okay;
	public Texture2D button_OkayDown;
	public Texture2D button_OkayOver;
	
	public Texture2D button_GO;
	public Texture2D button_GODown;
	public Texture2D button_GOOver;
	
	public Texture2D button_X;
	public Texture2D button_XDown;
	public Texture2D button_XOver;
	
	public Texture2D button_Select;
	public Texture2D button_SelectDown;
	public Texture2D button_SelectOver;
	
	public Texture2D button_Delete;
	public Texture2D button_DeleteDown;
	public Texture2D button_DeleteOver;
	
	public Texture2D button_Delete2;
	public Texture2D button_Delete2Down;
	public Texture2D button_Delete2Over;
	
	public Texture2D arialNarrowBold48;
	public TextAsset arialNarrowBold48Widths;
	
	public Texture2D arialNarrowBold32;
	public TextAsset arialNarrowBold32Widths;
	
	public Texture2D arialNarrowBold24;
	public TextAsset arialNarrowBold24Widths;
	
	public Texture2D arialNarrowBold16;
	public TextAsset arialNarrowBold16Widths;
	
	public Texture2D comicSansMSBold12;
	public TextAsset comicSansMSBold12Widths;
	
	public Texture2D taFontFullSize;
	public TextAsset taFontFullSizeWidths;
	public Texture2D taFontHalfSize;
	public TextAsset taFontHalfSizeWidths;
	public void Awake()
	{
		// GetComponent returns the first G on this GameObject, which is this component unless more
		// than one G is attached.
		A = (G)this.GetComponent(typeof(G));
	}
}
