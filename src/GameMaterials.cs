/*
 * Holds the main scene's shared textures, prefab objects, empty material and audio sources;
 * MainScene fills it on MAIN_CONTROLLER, and scripts such as Warp find it there to play its
 * sounds.
 */
using UnityEngine;

/// <summary>
/// The scene's shared references, set in the inspector.
/// </summary>
public class GameMaterials : MonoBehaviour
{
	public Texture screenHammer;
	public GameObject blockCracked;
	public GameObject crackDecal;
	public GameObject decalCrackedAnim;
	public Material emptyMat;

	public AudioSource AntibonusSound;
	public AudioSource BlockCrashSound;
	public AudioSource BonusSound;
	public AudioSource CrashSound;
	public AudioSource LaserSound;
	public AudioSource SwooshSound;
	public AudioSource WarpSound;
	public AudioSource ShieldSound;
	public AudioSource CoinSound;

	public AudioSource MainMusic;
	public AudioSource AntibonusMusic;
	public AudioSource PortalMusic;
	public AudioSource GameOverMusic;
}
