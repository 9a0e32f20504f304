/*
 * Plays one scripted comic episode. It picks a comic page image and its speech-balloon seals by
 * the static worldId and comicId, then runs a timed list of pan-and-zoom, spotlight, wipe, mist
 * and speech orders against that page. Start builds the page and the sequence held by Scripts,
 * Update reacts to taps, and completing the sequence shows the tap-next prompt. The nested order
 * classes share state through Scene: the comic GameObject, the named children "SpotMask" and
 * "speechSeal", a global "comic_mist" object, and speechProgress, which counts opened balloons and
 * decides which seals ShowComic still creates. A tap on an episode read before stops the sequence,
 * and ResetComic restores the full page.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using System;
using System.Collections.Generic;
using com.valmeto.lib.core;

namespace ZenmeVo
{

	/// <summary>
	/// Scene component that owns the comic page. The nested order classes reach this instance
	/// through Util.GetMain, and as nested types they read and write its private fields directly.
	/// </summary>
	public class TestComicScene : MonoBehaviour
	{

        /// <summary>
        /// Static, so it keeps its value across scene loads until something changes it. -1 marks it
        /// unset, and Start then falls back to world 0. It indexes charaNames, speechPos and
        /// scriptList directly.
        /// </summary>
        public static int worldId = -1;
        /// <summary>
        /// 1-based episode number within a world. The tables are indexed with comicId - 1, while
        /// the saved comic progress from Event is compared against comicId itself. Every world in
        /// scriptList has three episodes, so the scripted values are 1 to 3.
        /// </summary>
        public static int comicId = -1;
        
        /// <summary>
        /// Number of speech balloons opened so far in this run. OpenSpeech increments it and
        /// ResetComic sets it to int.MaxValue. ShowComic starts its seal loop at this value, so a
        /// copy of the page built later, such as the spotlight copy from SetSpot, leaves out
        /// balloons that are already open.
        /// </summary>
        int speechProgress;
        /// <summary>
        /// Skip icon for an episode read before, or the tap-next prompt once the sequence ends.
        /// Update reacts to taps only while this is non-null.
        /// </summary>
        GameObject tapImage;
        /// <summary>
        /// The full comic page built in Start; every order moves, tints or adds children to this
        /// object. It stays null when worldId falls outside charaNames.
        /// </summary>
        GameObject comic;
        /// <summary>
        /// Backing field for Scripts, filled on first access.
        /// </summary>
        SequenceOrders<ComicScript> scripts;
        /// <summary>
        /// Resource folder name per world index. ShowComic returns null for any worldId outside
        /// these seven entries.
        /// </summary>
        readonly string[] charaNames = new string[]{ "kitty", "mymelody", "pompom", "kikirara", "cinnamoroll", "kirimi", "kuromi" };
        /// <summary>
        /// Positions of each speech-balloon seal in the page's local space, indexed
        /// [worldId][comicId - 1][balloon]. The number of positions sets how many seal images
        /// ShowComic tries to load. For world 0, episode 1 there are two, seal files 01 and 02,
        /// matching the two OpenSpeech orders in that episode's script. An empty array means no
        /// balloons.
        /// </summary>
        readonly Vector2[][][] speechPos = new Vector2[][][]
        {
            new Vector2[][]{
                new Vector2[]{
                    new Vector2(160f, 14.5f),
                    new Vector2(-140.5f, 37.5f)
                },
                new Vector2[]{
                    new Vector2(175f, -137f)
                },
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{
                    new Vector2(-130f, -21f)
                },
                new Vector2[]{
                    new Vector2(-221f, 287.5f)
                },
                new Vector2[]{
                    new Vector2(215f, -106.5f)
                }
            },
            new Vector2[][]{
                new Vector2[]{
                    new Vector2(-228f, 141f)
                },
                new Vector2[]{
                    new Vector2(-49.2f, 13.5f)
                },
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{
                    new Vector2(-249.1f, 67f)
                },
                new Vector2[]{
                    new Vector2(-41f, -126.5f)
                },
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{
                    new Vector2(-55f, 34f)
                },
                new Vector2[]{
                    new Vector2(-142.5f, 276.5f)
                },
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{
                    new Vector2(-247.5f, 252.3f),
                    new Vector2(-251.5f, -40.5f)
                },
                new Vector2[]{
                    new Vector2(-234.9f, -57f)
                },
                new Vector2[]{
                    new Vector2(-258.5f, 265f)
                }
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            },
            new Vector2[][]{
                new Vector2[]{},
                new Vector2[]{},
                new Vector2[]{}
            }
        };
        /// <summary>
        /// Timeline of each episode, indexed [worldId][comicId - 1]; Scripts wraps the chosen array
        /// in a SequenceOrders. Each scripted episode ends with MoveComic(3f), which returns to the
        /// whole page. Zoom rectangles are in the page's local coordinates: MoveComic(3f, -130f,
        /// 198f, 300f, 100f) frames a 300 by 100 box whose lower-left corner is at (-130, 198).
        /// Worlds at index 7 and above hold three empty episodes each.
        /// </summary>
        readonly OrderBase<ComicScript>[][][] scriptList = new OrderBase<ComicScript>[][][]
        {
            // 1世界目
            new OrderBase<ComicScript>[][]
            {
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -130f, 198f, 300f, 100f),
                new Wait(1f),
                new MoveComic(2f, -300f, 198f, 300f, 100f),
                new Wait(1f),
                new MoveComic(3f, 5f, 198f, 300f, 100f),
                new Wait(2f),
                new MoveComic(4f, -130f, -100f, 270f, 270f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, 62.5f, -282f, 250f, 365f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.5f))
				),
                new Wait(1f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, -250f, -340f, 330f, 445f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.5f))
				),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 50f, 178f, 300f, 100f),
                new Wait(1f),
                new MoveComic(2f, -50f, 178f, 300f, 100f),
                new Wait(1f),
                new MoveComic(0.5f, -250f, 178f, 300f, 100f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(4f, 50f, -70f, 300f, 100f),
					new DelayOrder<ComicScript>(5f, new OpenSpeech(0.5f))
				),
                new Wait(1f),
                new Wait(1f),
                new MoveComic(5f, -300f, -70f, 300f, 100f),
                new Wait(3f),
                new MoveComic(3f, -300f, -250f, 300f, 100f),
                new Wait(1f),
                new MoveComic(4f, 10f, -250f, 300f, 100f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 70f, 108f, 250f, 250f),
                new Wait(2.5f),
                new MoveComic(0.5f, -250f, 108f, 330f, 330f),
                new Wait(2f),
                new MoveComic(2.5f, -300f, -150f, 350f, 350f),
                new Wait(1f),
                new MoveComic(3f, -50f, -150f, 350f, 350f),
                new Wait(2.5f),
                new MoveComic(2f, 0f, -350f, 350f, 350f),
                new Wait(1.5f),
                new MoveComic(1f, -90f, -350f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            }
            },
            // 2世界目
            new OrderBase<ComicScript>[][]
            {
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -300f, 108f, 330f, 330f),
                new Wait(2f),
                new MoveComic(5f, -25f, 108f, 330f, 330f),
                new Wait(2f),
                new MoveComic(2f, 50f, -120f, 300f, 300f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, -175f, -120f, 300f, 300f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.5f))
				),
                new Wait(1f),
                new MoveComic(2f, -260f, -120f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, 20f, -300f, 300f, 300f),
                new Wait(1.5f),
                new MoveComic(1f, -265f, -300f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, 25f, 108f, 300f, 300f),
                    new DelayOrder<ComicScript>(0f, new FadeMist(1f, Color.black))
				),
                new MixOrders<ComicScript>(
                    new Wait(2f),
                    new OpenMist(3f)
                ),
                new Wait(1.5f),
                new MixOrders<ComicScript>(
					new MoveComic(1.5f, -268f, 108f, 300f, 300f),
					new DelayOrder<ComicScript>(2.5f, new OpenSpeech(0.5f))
				),
                new Wait(2f),
                new MoveComic(3f, 35f, -120f, 300f, 300f),
                new Wait(2f),
                new MoveComic(4f, -260f, -120f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f, 15f, -330f, 300f, 300f),
                new Wait(2f),
                new MoveComic(2.5f, -287f, -330f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 50f, 0f, 300f, 300f),
                new Wait(1.5f),
                new MoveComic(3f, -282f, 70f, 400f, 350f),
                new Wait(2f),
                new MoveComic(1.5f, -282f, 0f, 400f, 350f),
                new Wait(1f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, -50f, -300f, 400f, 350f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.5f))
				),
                new Wait(2f),
                new MoveComic(5f, -330f, -300f, 400f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            }
            },
            // 3世界目
            new OrderBase<ComicScript>[][]
			{
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 20f, 108f, 300f, 300f),
                new Wait(1f),
                new MoveComic(1.5f, -250f, 108f, 300f, 300f),
                new Wait(1f),
                new MixOrders<ComicScript>(
					new MoveComic(1f, -300f, 78f, 300f, 300f),
					new DelayOrder<ComicScript>(2f, new OpenSpeech(0.1f))
				),
                new Wait(2f),
                new MoveComic(2f, -300f, -200f, 350f, 350f),
                new Wait(1f),
                new MoveComic(5f, -50f, -200f, 350f, 350f),
                new Wait(1f),
                new MoveComic(4f, -315f, -350f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 20f, 108f, 300f, 300f),
                new Wait(1.5f),
                new MoveComic(5f, -300f, 108f, 300f, 300f),
                new Wait(2f),
                new MoveComic(2f, 20f, -108f, 300f, 300f),
                new Wait(1.5f),
                new FadeMist(1f, Color.black),
                new OpenMist(1f),
                new Wait(1f),
                new MixOrders<ComicScript>(
					new MoveComic(5f, -275f, -108f, 300f, 300f),
					new FadeMist(5f, Color.black)
				),
                new OpenMist(2.5f),
                new Wait(0.5f),
                new OpenSpeech(0.2f),
                new Wait(1f),
                new FadeMist(2f, Color.black),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(0.5f, -75f, -350f, 350f, 350f),
					new OpenMist(0.5f)
				),
                new Wait(3f),
                new MoveComic(3f, -350f, -350f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(2f, -110f, 0f, 400f, 400f),
                new Wait(3f),
                new MoveComic(3f, -350f, 0f, 400f, 400f),
                new Wait(1f),
                new MixOrders<ComicScript>(
					new MoveComic(5f, -170f, -100f, 350f, 300f),
					new FadeMist(5f, Color.black)
				),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(1f, -10f, -200f, 300f, 300f),
					new OpenMist(1f)
				),
                new Wait(0.5f),
                new MoveComic(1f, -290f, -200f, 300f, 300f),
                new Wait(2f),
                new MoveComic(2f, -300f, -350f, 350f, 350f),
                new Wait(1f),
                new MoveComic(3f, -50f, -350f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            }
			},
            // 4世界目
            new OrderBase<ComicScript>[][]
            {
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -280f, 98f, 300f, 300f),
                new Wait(2f),
                new MoveComic(2f, -50f, 98f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f, -33f, -120f, 300f, 300f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(4f, -300f, -120f, 300f, 300f),
					new DelayOrder<ComicScript>(5f, new OpenSpeech(0.1f))
				),
                new Wait(2f),
                new MoveComic(0.5f, -10f, -250f, 200f, 200f),
                new Wait(2f),
                new MoveComic(3f, -10f, -350f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, -310f, -350f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 30f, 98f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, -280f, 98f, 300f, 300f),
                new Wait(0.5f),
                new MoveComic(1f, -205f, 98f, 300f, 300f),
                new Wait(0.5f),
                new MoveComic(1f, -280f, 98f, 300f, 300f),
                new Wait(0.5f),
                new MoveComic(1f, -205f, 98f, 300f, 300f),
                new Wait(2.5f),
                new MoveComic(1f, 0f, -100f, 300f, 300f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(5f, -220f, -200f, 350f, 350f),
					new DelayOrder<ComicScript>(5.8f, new OpenSpeech(0.3f))
				),
                new Wait(1f),
                new MoveComic(2f, 0f, -350f, 300f, 300f),
                new Wait(1f),
                new MoveComic(5f, -300f, -350f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 0f, 0f, 350f, 350f),
                new Wait(3f),
                new MoveComic(1f, -300f, 20f, 380f, 380f),
                new Wait(3f),
                new MoveComic(4f, -50f, -300f, 350f, 350f),
                new Wait(2f),
                new MoveComic(4f, -300f, -300f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            }
			},
            // 5世界目
            new OrderBase<ComicScript>[][]
            {
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(2f, -170f, 50f, 350f, 350f),
                new Wait(2f),
                new MoveComic(2f, -10f, -150f, 300f, 300f),
                new Wait(2f),
                new MoveComic(5f, -290f, -150f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f, -10f, -330f, 330f, 330f),
                new Wait(3f),
                new MoveComic(4f, -290f, -330f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -50f, 50f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3.5f, -330f, 50f, 350f, 350f),
                new Wait(2f),
                new MoveComic(2.5f, -65f, -150f, 350f, 350f),
                new Wait(2f),
                new MoveComic(2f, -310f, -100f, 250f, 250f),
                new Wait(2f),
                new MoveComic(2.5f, 80f, -250f, 250f, 250f),
                new Wait(2f),
                new MoveComic(2f, -150f, -350f, 350f, 350f),
                new Wait(2f),
                new MoveComic(5f, -330f, -350f, 250f, 250f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 0f, 70f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f, -280f, 70f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, 20f, -100f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, -280f, -100f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f, -50f, -350f, 350f, 350f),
                new Wait(1f),
                new MoveComic(5f, -300f, -350f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            }
			},
            // 6世界目
            new OrderBase<ComicScript>[][]
			{
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -50f, 70f, 330f, 330f),
                new Wait(3f),
                new MoveComic(3f, -300f, 70f, 330f, 330f),
                new Wait(2f),
                new MoveComic(2f, -10f, -150f, 330f, 330f),
                new Wait(3f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, -300f, -150f, 330f, 330f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.3f))
				),
                new Wait(3f),
                new MoveComic(0.5f, 0f, -300f, 300f, 300f),
                new Wait(3f),
                new MoveComic(1f, -150f, -300f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f, -330f, -300f, 300f, 300f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 0f, 70f, 300f, 300f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(2f, -272f, 70f, 310f, 310f),
					new DelayOrder<ComicScript>(3f, new OpenSpeech(0.3f))
				),
                new Wait(2f),
                new MoveComic(2f, 20f, -150f, 300f, 300f),
                new Wait(2f),
                new MoveComic(0.5f, -130f, -100f, 250f, 250f),
                new MoveComic(0.5f, -330f, -150f, 300f, 300f),
                new Wait(2f),
                new MoveComic(0.5f, -60f, -300f, 350f, 350f),
                new Wait(3f),
                new MoveComic(3f, -330f, -300f, 350f, 350f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -50f, 50f, 330f, 330f),
                new Wait(2f),
                new MoveComic(2f, -140f, 65f, 315f, 315f),
                new Wait(1f),
                new MoveComic(0.5f, -330f, 80f, 300f, 300f),
                new Wait(2f),
                new MoveComic(2f, -10f, -130f, 300f, 300f),
                new MoveComic(0.5f, 20f, -130f, 300f, 300f),
                new MoveComic(0.5f, -10f, -130f, 300f, 300f),
                new MoveComic(0.5f, 20f, -130f, 300f, 300f),
                new MoveComic(0.5f, 5f, -130f, 300f, 300f),
                new Wait(2f),
                new MoveComic(0.5f, -285f, -130f, 300f, 300f),
                new Wait(2.5f),
                new MoveComic(4f, 60f, -350f, 300f, 300f),
                new Wait(2f),
                new MoveComic(4f, -280f, -400f, 400f, 400f),
                new Wait(2f),
                new MoveComic(3f)
            }
			},
            // 7世界目
            new OrderBase<ComicScript>[][]
            {
            // 1話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, 50f, 50f, 330f, 330f),
                new Wait(2f),
                new MoveComic(2f, -55f, 50f, 330f, 330f),
                new Wait(2f),
                new MixOrders<ComicScript>(
					new MoveComic(2f, -320f, 130f, 300f, 300f),
					new DelayOrder<ComicScript>(3f, new OpenSpeech(0.3f))
				),
                new Wait(1.5f),
                new MoveComic(0.5f, -320f, 30f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, 10f, -180f, 300f, 300f),
                new Wait(2f),
                new MoveComic(2f, -84.7f, -170f, 350f, 350f),
                new Wait(3f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, -350f, -150f, 300f, 300f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.3f))
				),
                new Wait(2.5f),
                new MoveComic(0.5f, 0f, -350f, 250f, 250f),
                new Wait(1f),
                new MoveComic(2f, 0f, -330f, 300f, 300f),
                new Wait(2f),
                new MoveComic(1f, -295f, -330f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 2話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -20f, 70f, 330f, 330f),
                new Wait(1f),
                new MoveComic(1f, -70f, 70f, 330f, 330f),
                new MoveComic(1f, -20f, 70f, 330f, 330f),
                new MoveComic(1f, -70f, 70f, 330f, 330f),
                new MoveComic(1f, -20f, 70f, 330f, 330f),
                new Wait(1f),
                new MoveComic(0.5f, -110f, 70f, 330f, 330f),
                new Wait(2.5f),
                new MoveComic(0.5f, -300f, 70f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f, -50f, -150f, 330f, 330f),
                new Wait(3f),
                new MixOrders<ComicScript>(
					new MoveComic(3f, -330f, -150f, 330f, 330f),
					new DelayOrder<ComicScript>(4f, new OpenSpeech(0.3f))
				),
                new Wait(3f),
                new MoveComic(4f, -10f, -330f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f, -300f, -330f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f)
            },
            // 3話目
            new OrderBase<ComicScript>[]
            {
                new Wait(1f),
                new MoveComic(3f, -60f, 50f, 350f, 350f),
                new Wait(3f),
                new MixOrders<ComicScript>(
					new MoveComic(2f, -335f, 50f, 350f, 350f),
					new DelayOrder<ComicScript>(3f, new OpenSpeech(0.3f))
				),
                new Wait(3f),
                new MoveComic(1f, -95f, -170f, 350f, 350f),
                new Wait(4f),
                new MoveComic(4f, -350f, -170f, 300f, 300f),
                new Wait(3f),
                new MoveComic(3f, -30f, -350f, 330f, 330f),
                new Wait(3f),
                new MoveComic(5f, -320f, -350f, 330f, 330f),
                new Wait(2f),
                new MoveComic(3f)
            }
			},
            // 8世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 9世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 10世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 11世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 12世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 13世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 14世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 15世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]},
            // 16世界目
            new OrderBase<ComicScript>[][]{new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0], new OrderBase<ComicScript>[0]}
        };
        
        /// <summary>
        /// Size of the view that a zoom rectangle is fitted into, 600 by 900. SetPos scales a
        /// rectangle so that its tighter axis matches this size.
        /// </summary>
        static Vector2 DispSize{ get{ return new Vector2( 600f, 900f ); } }
        
		/// <summary>
		/// Order matters here. The page must exist before Scripts.Start, because every order reads
		/// Scene.comic. The skip icon is built only when comicId does not exceed the world's saved
		/// progress, meaning the episode was read before.
		/// </summary>
		void Start ()
		{
            // World 0 / comic 1 only when no caller set the statics, so the test scene runs alone.
            if( worldId < 0 ) worldId = 0;
            if( comicId < 0 ) comicId = 1;
            SoundManager.Instance.PlayBgm("sound/bgm_title", true);
			// Must be zero before ShowComic runs so that seals are created from the first one on.
			speechProgress = 0;
			comic = ShowComic();
			// Example: saved progress 1 with comicId 2 is a first viewing, so no icon is built and
			// taps do nothing until the sequence completes. With comicId 1 the icon appears and a
			// tap skips.
			if( comicId <= Event.GetWorldComicProgress( worldId ) )
			{
				ImageBuilder builder = new ImageBuilder( "2d/image/system/icon_skip", -1, false );
				builder.SetOrigin( TextAnchor.LowerCenter );
				builder.SetPosition( 0f, 10f );
				builder.SetSizeBySprite();
				tapImage = builder.Show();
				// The blink colour is half-transparent white. ShowTapNext later reuses this same
				// component by calling Reset after swapping the sprite.
				tapImage.AddComponent<FlashAnimation>().animColor = new Color( 1f, 1f, 1f, 0.5f );
			}
			// Reading Scripts here creates the sequence and registers ShowTapNext as its
			// completion handler.
			Scripts.Start();
		}
		
		void Update ()
		{
			// tapImage is null only while an unseen episode plays, so a first viewing cannot be
			// skipped. After completion the script is finished, so a tap on "tap next" leaves the
			// comic.
			if( GameInput.Instance.IsDown( true ) && tapImage != null )
			{
                if( !Scripts.IsFinish )
                {
                    // Exit(true) ends the running sequence. ResetComic then clears whatever the
                    // interrupted orders left behind: zoom, spot mask, wipe window, mist and any
                    // seals not yet opened.
                    Scripts.Exit( true );
                    new ResetComic().StartAction();
                }
                else
                {
                    // A tap after "tap next" records an unread comic as read, then goes on to the
                    // stage it came before (comic 1, 2), or back to story mode after comic 3 or a re-read.
                    var isNew = comicId > Event.GetWorldComicProgress( worldId );
                    // Progress only rises; re-reading an earlier comic leaves the stored value
                    // unchanged.
                    if( isNew ) Event.SetWorldComicProgress( worldId, comicId );
                    // Example: progress 0 with comicId 1 gives isNew true and comicId below 3, so
                    // the Game scene loads. comicId 3, or any re-read, returns to StoryMode.
                    Singleton<SceneLoader>.Instance.LoadScene( isNew && comicId < 3 ? UnityScene.Game : UnityScene.StoryMode, 0.15f, 0.15f );
                }
			}
		}
		
		/// <summary>
		/// Runs as the sequence's completion handler. Without a skip icon it builds the tap-next
		/// prompt at the same bottom-centre spot. With a skip icon it reuses that object, swapping
		/// its sprite and resizing it to the sprite's native size, so only one prompt object
		/// exists.
		/// </summary>
		void ShowTapNext()
		{
			if( tapImage == null )
			{
                ImageBuilder builder = new ImageBuilder( "2d/image/system/txt_tap_next", -1, false );
                builder.SetOrigin( TextAnchor.LowerCenter );
                builder.SetPosition( 0f, 10f );
                builder.NonRaycastTarget( true );
                builder.SetSizeBySprite();
				
				tapImage = builder.Show();
                tapImage.AddComponent<FlashAnimation>().animColor = new Color( 1f, 1f, 1f, 0.5f );
            }
			else
			{
				Image image = tapImage.GetComponent<Image>();
				image.sprite = ResourceManager.GetSprite( "2d/image/system/txt_tap_next", -1 );
				image.SetNativeSize();
				tapImage.GetComponent<FlashAnimation>().Reset();
			}
		}
		
		/// <summary>
		/// Builds a comic page image and its unopened speech seals under parent. Start calls it
		/// once for the main page, and SetSpot.Action calls it again for the bright copy inside a
		/// spot mask. Both calls start at speechProgress, so balloons opened before the copy exists
		/// are not duplicated. Returns null when worldId is outside charaNames.
		/// </summary>
		GameObject ShowComic( Transform parent = null )
		{
            if( !charaNames.IsValidIndex( worldId ) ) return null;
            // For worldId 0 the image lies under comic_kitty, and comicId, formatted by Zfill(2),
            // forms the last part of the file name.
            ImageBuilder builder = new ImageBuilder( string.Format( "2d/image/comic/comic_{0}/comic_{0}_{1}", charaNames[ worldId ], comicId.Zfill( 2 ) ), -1, false );
            builder.SetSizeBySprite();
            builder.NonRaycastTarget( true );
            builder.SetParent( parent );
            GameObject comic = builder.Show();
            // Both indices are checked, so a world or episode without a position table simply gets
            // no seals.
            if (speechPos.IsValidIndex(worldId) && speechPos[worldId].IsValidIndex(comicId - 1))
            {
                List<Image> sealImages = new List<Image>();
                // Example: speechProgress 1 with two positions creates only seal 02, at the second
                // position.
                for (int i = speechProgress; i < speechPos[worldId][comicId - 1].Length; i++)
                {
                    string resPath = string.Format( "2d/image/comic/comic_{0}/seal_{0}_{1}_{2}", charaNames[worldId], comicId.Zfill(2), (i + 1).Zfill(2) );
                	// A position whose seal image is not listed in ImageId.all is skipped without
                	// creating anything.
                	if( Array.IndexOf( ImageId.all, resPath ) < 0 ) continue;
                    builder = new ImageBuilder( resPath, -1, false );
                    // All seals share this name, and OpenSpeech looks them up by it one at a time.
                    builder.SetName( "speechSeal" );
                    builder.SetPosition( speechPos[worldId][comicId-1][i] );
                    builder.SetParent( comic );
                    builder.SetSizeBySprite();
                    sealImages.Add( builder.Show<Image>() );
                }
                // A child Image does not take on its parent's colour in Unity UI. This
                // subscription therefore copies the page's tint onto the seals whenever it
                // changes, for example when a spot dims the page to quarter brightness.
                if( sealImages.Count != 0 )
                {
                    Image comicImg = comic.GetComponent<Image>();
                    Color beforeColor = comicImg.color;
                    IDisposable colorChanger = null;
                    int beforeProgress = speechProgress;
                    // Checked on each LateUpdate of the page image, and the Where step passes only
                    // colours that differ from the last one handled. Before tinting, one seal is
                    // dropped from the front of the list for each balloon opened since the
                    // previous change, because OpenSpeech destroys seals in that order. If the
                    // list empties, the subscription disposes itself. Each remaining seal gets the
                    // page's RGB but keeps its own alpha, which OpenSpeech may be fading.
                    colorChanger = comicImg.LateUpdateAsObservable().Select( _ =>
                    {
                        return comicImg.color;
                    } ).Where( color =>
                    {
                        return color != beforeColor;
                    } ).Subscribe( color =>
                    {
                        // After ResetComic sets speechProgress to int.MaxValue, this loop runs
                        // until the list is empty, and then the subscription ends.
                        for( int i = 0; i < speechProgress - beforeProgress; i++ )
                        {
                            sealImages.RemoveAt( 0 );
                            if( sealImages.Count == 0 )
                            {
                                colorChanger.Dispose();
                                return;
                            }
                        }
                        // Both baselines move forward only after a full pass, so the next change
                        // is compared with this colour and counts only newer balloons.
                        beforeProgress = speechProgress;
                        beforeColor = color;
                        for( int i = 0; i < sealImages.Count; i++ )
                        {
                            color.a = sealImages[i].color.a;
                            sealImages[i].color = color;
                        }
                    } );
                }
            }

            return comic;
		}
		
		/// <summary>
		/// Built on first read from scriptList[worldId][comicId - 1], or from an empty array when
		/// either index is out of range. Later reads return the same instance, so Start and Update
		/// act on one sequence.
		/// </summary>
		SequenceOrders<ComicScript> Scripts
		{
			get
			{
				if( scripts == null )
				{
					if( scriptList.IsValidIndex( worldId ) && scriptList[ worldId ].IsValidIndex( comicId - 1 ) )
					{
						scripts = new SequenceOrders<ComicScript>( scriptList[ worldId ][ comicId - 1 ] );
					}
					else
					{
						scripts = new SequenceOrders<ComicScript>( new OrderBase<ComicScript>[0] );
					}
					// The completion handler is attached once, when the sequence is created.
					scripts.SetOnComplete( () =>
					{
						ShowTapNext();
					} );
				}
				return scripts;
			}
		}
		
		// 基本処理の記述するときは、Order<ComicScript>でOK
		// 継続処理がいる場合はOrderBase<ComicScript>で
		abstract class ComicScript : Order<ComicScript>
		{
			/// <summary>
			/// Cached on first use of Scene; each order instance resolves the scene for itself.
			/// </summary>
			TestComicScene scene;
			
			protected ComicScript() : base() { }
			
			protected TestComicScene Scene
			{
				get
				{
					scene = scene ?? Util.GetMain<TestComicScene>();
					return scene;
				}
			}
			
			/// <summary>
			/// Dims a colour to a quarter of each channel while keeping it opaque, which is how the
			/// page looks outside a spotlight. Multiplying also scales alpha, so alpha is set back
			/// to 1. Example: white (1, 1, 1, 1) becomes (0.25, 0.25, 0.25, 1).
			/// </summary>
			protected Color GetSpotBackColor( Color color )
			{
				color *= 0.25f;
				color.a = 1f;
				return color;
			}
		}
		
		/// <summary>
		/// Finishes time seconds after it starts, via RxUtil.DoAfter. Stopping disposes the handle
		/// that DoAfter returned.
		/// </summary>
		class Wait : ComicScript
		{
			float time;
			IDisposable disposable;
			
			public Wait( float time )
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				disposable = RxUtil.DoAfter( time, () => IsFinish = true );
			}
			
			protected override void StopAction()
			{
				disposable.Dispose();
			}
		}
		
		/// <summary>
		/// Screen-wide fade through the Transition singleton. StartAction sets the fade colour
		/// before the subclass starts the fade, and stopping clears the transition. Every
		/// constructor leaves the colour opaque: black by default, alpha 255 in the integer form,
		/// and alpha forced to 1 on a passed Color.
		/// </summary>
		abstract class Fade : ComicScript
		{
			float time;
			Color color;
			
			protected abstract void StartFade( float time );
			
			protected Fade( float time )
			{
				this.time = time;
				color = Color.black;
			}
			
			protected Fade( float time, int red, int green, int blue )
			{
				this.time = time;
				color = Util.GetColor( red, green, blue, 255 );
			}
			
			protected Fade( float time, Color color )
			{
				this.time = time;
				color.a = 1f;
				this.color = color;
			}
			
			public override void StartAction()
			{
                Transition.Instance.Color = color;
				StartFade( time );
			}
			
			protected override void StopAction()
			{
                Transition.Instance.Clear();
			}
		}
		
		class FadeIn : Fade
		{
			public FadeIn( float time ) : base( time ) { }
			public FadeIn( float time, int red, int green, int blue ) : base( time, red, green, blue ) { }
			public FadeIn( float time, Color color ) : base( time, color ) { }
			
			protected override void StartFade( float time )
			{
                // Finishes when Transition calls back at the end of the fade-in.
                Transition.Instance.Fadein(time, () => IsFinish = true);
			}
		}
		
		class FadeOut : Fade
		{
			public FadeOut( float time ) : base( time ) { }
			public FadeOut( float time, int red, int green, int blue ) : base( time, red, green, blue ) { }
			public FadeOut( float time, Color color ) : base( time, color ) { }
			
			protected override void StartFade( float time )
			{
                // Finishes when Transition calls back at the end of the fade-out.
                Transition.Instance.Fadeout(time, () => IsFinish = true);
			}
		}
		
		/// <summary>
		/// Starts a sound effect and marks itself finished in the same call, without waiting for
		/// the sound to end.
		/// </summary>
		class PlaySE : ComicScript
		{
			string soundId;
			
			public PlaySE( string soundId )
			{
				this.soundId = soundId;
			}
			
			public override void StartAction()
			{
                SoundManager.Instance.PlaySe(soundId, 0f, false);
				IsFinish = true;
			}
		}
		
		/// <summary>
		/// Jumps at once to a rectangle of the page, given in the page's local coordinates, fitting
		/// it into the view. Constructors that take only a centre build a DispSize rectangle around
		/// it, which gives scale 1. The parameterless one is the whole 600 by 900 view centred on
		/// the origin.
		/// </summary>
		class SetPos : ComicScript
		{
			Rect rect;
			
			public SetPos( Rect rect )
			{
				this.rect = rect;
			}
			
			public SetPos( Vector2 bottomLeftPos, Vector2 size )
			{
				rect = new Rect( bottomLeftPos, size );
			}
			
			public SetPos( Vector2 centerPos )
			{
				rect = new Rect( centerPos - DispSize / 2f, DispSize );
			}
			
			public SetPos( float leftX, float bottomY, float width, float height )
			{
				rect = new Rect( leftX, bottomY, width, height );
			}
			
			public SetPos( float centerX, float centerY )
			{
				rect = new Rect( centerX - DispSize.x / 2f, centerY - DispSize.y / 2f, DispSize.x, DispSize.y );
			}
			
			public SetPos() : base()
			{
				rect = new Rect( DispSize.x / -2f, -DispSize.y / 2f, DispSize.x, DispSize.y );
			}
			
			/// <summary>
			/// Uniform zoom that fits the whole rectangle inside DispSize, taken as the smaller of
			/// the two axis ratios. Example: 300 by 100 gives min(600/300, 900/100) = 2. A zero
			/// width or height yields scale zero rather than a division by zero.
			/// </summary>
			protected Vector2 Scale
			{
				get
				{
					if( rect.width == 0f || rect.height == 0f ) return Vector2.zero;
					float scale = Mathf.Min( DispSize.x / rect.width, DispSize.y / rect.height );
					return new Vector2( scale, scale );
				}
			}
			
			/// <summary>
			/// Rectangle centre after zoom. Negated, it becomes the page's local position, which
			/// brings that centre to the parent's origin. Example: rect (-130, 198, 300, 100) has
			/// centre (20, 248); scaled by 2 this is (40, 496), so the page moves to (-40, -496).
			/// </summary>
			protected Vector2 Center
			{
				get
				{
					return Vector2.Scale( rect.center, Scale );
				}
			}
			
			public override void StartAction()
			{
				Transform comicTr = Scene.comic.transform;
				comicTr.localPosition = (Vector3)Center * -1f;
				comicTr.localScale = (Vector3)Scale;
				IsFinish = true;
			}
		}
		
		/// <summary>
		/// Animated SetPos that tweens position and scale toward the same targets over time
		/// seconds. MoveComic(3f) uses the parameterless base and returns to the whole page at
		/// scale 1.
		/// </summary>
		class MoveComic : SetPos
		{
			float time;
			
			public MoveComic( float time, Rect rect ) : base( rect )
			{
				this.time = time;
			}
			
			public MoveComic( float time, Vector2 bottomLeftPos, Vector2 size ) : base( bottomLeftPos, size )
			{
				this.time = time;
			}
			
			public MoveComic( float time, Vector2 centerPos ) : base( centerPos )
			{
				this.time = time;
			}
			
			public MoveComic( float time, float leftX, float bottomY, float width, float height ) : base( leftX, bottomY, width, height )
			{
				this.time = time;
			}
			
			public MoveComic( float time, float centerX, float centerY ) : base( centerX, centerY )
			{
				this.time = time;
			}
			
			public MoveComic( float time ) : base()
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				LeanTween.moveLocal( Scene.comic, (Vector3)Center * -1f, time );
				// Only the scale tween reports completion, since both tweens have the same
				// duration. Its handler snaps both values to their exact targets before finishing.
				LeanTween.scale( Scene.comic, (Vector3)Scale, time ).setOnComplete( () =>
				{
					Scene.comic.transform.localPosition = (Vector3)Center * -1f;
					Scene.comic.transform.localScale = (Vector3)Scale;
					IsFinish = true;
				} );
			}
			
			/// <summary>
			/// Cancels the LeanTween tweens on the page and applies the end state, so an
			/// interrupted move still leaves the intended framing.
			/// </summary>
			protected override void StopAction()
			{
				LeanTween.cancel( Scene.comic );
				Scene.comic.transform.localPosition = (Vector3)Center * -1f;
				Scene.comic.transform.localScale = (Vector3)Scale;
			}
		}
		
		/// <summary>
		/// Tints the page at once, with alpha always 1. When a spot mask exists, the bright copy
		/// inside the mask gets the colour and the outer page gets its quarter-brightness version,
		/// which keeps the spotlight contrast.
		/// </summary>
		class SetColor : ComicScript
		{
			protected Color color;
			
			public SetColor() : base()
			{
				color = Color.white;
			}
			
			public SetColor( Color color )
			{
				color.a = 1f;
				this.color = color;
			}
			
			public SetColor( int red, int green, int blue )
			{
				color = Util.GetColor( red, green, blue, 255 );
			}
			
			public override void StartAction()
			{
                Transform mask = Scene.comic.transform.Find( "SpotMask" );
                if( mask == null )
                {
                    Scene.comic.GetComponent<Image>().color = color;
                }
                else
                {
                    mask.GetComponentInChildren<Image>().color = color;
                    Scene.comic.GetComponent<Image>().color = GetSpotBackColor( color );
                }
				IsFinish = true;
			}
		}
		
		/// <summary>
		/// Tweens to the colour over time. Without a spot it tweens the page itself. With a spot it
		/// tweens the mask's first child, the page copy, and each update also sets the outer page
		/// to the dimmed form of the current colour, so both stay in step.
		/// </summary>
		class FadeColor : SetColor
		{
			float time;
			
			public FadeColor( float time ) : base()
			{
				this.time = time;
			}
			
			public FadeColor( float time, Color color ) : base( color )
			{
				this.time = time;
			}
			
			public FadeColor( float time, int red, int green, int blue ) : base( red, green, blue )
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
                Image comicImage = Scene.comic.GetComponent<Image>();
                RectTransform target;
				Transform mask = Scene.comic.transform.Find( "SpotMask" );
				if( mask == null )
				{
					target = comicImage.rectTransform;
				}
				else
				{
					target = mask.GetChild(0) as RectTransform;
				}
				LTDescr descr = LeanTween.color( target, color, time ).setOnComplete( () => IsFinish = true );
				if( target != comicImage.rectTransform )
				{
					descr.setOnUpdateColor( color => comicImage.color = GetSpotBackColor( color ) );
				}
			}
			
			/// <summary>
			/// Stopping applies the final colours at once through SetColor.StartAction, which also
			/// marks the order finished.
			/// </summary>
			protected override void StopAction()
			{
				base.StartAction();
			}
		}
		
		/// <summary>
		/// Spotlight that shows the rectangle at normal colour and the rest of the page at quarter
		/// brightness. The first call builds the mask; later calls only move and resize the
		/// existing one.
		/// </summary>
		class SetSpot : ComicScript
		{
			Rect rect;
			protected RectTransform mask;
			
			public SetSpot( Rect rect )
			{
				this.rect = rect;
			}
			public SetSpot( Vector2 bottomLeftPos, Vector2 size )
			{
				this.rect = new Rect( bottomLeftPos, size );
			}
			public SetSpot( float leftX, float bottomY, float width, float height )
			{
				this.rect = new Rect( leftX, bottomY, width, height );
			}
			
			public override void StartAction()
			{
				mask = Scene.comic.transform.Find( "SpotMask" ) as RectTransform;
				if( mask == null )
				{
					Action();
					// Dimming happens after Action, so the copy built there receives the undimmed
					// colour.
					Image image = Scene.comic.GetComponent<Image>();
					image.color = GetSpotBackColor( image.color );
				}
				else
				{
					// The copy moves by the negative centre so that it stays aligned with the page
					// underneath while the mask moves.
					mask.sizeDelta = rect.size;
					mask.localPosition = rect.center;
					mask.GetChild(0).localPosition = rect.center * -1f;
				}
				IsFinish = true;
			}
			
			/// <summary>
			/// Builds the spotlight: an empty RectTransform named SpotMask under the page, sized
			/// and centred on the rectangle, whose RectMask2D clips its children to that area.
			/// Inside it ShowComic builds a second copy of the page, shifted back by the
			/// rectangle's centre so it lines up with the page below, and given the page's current
			/// colour. The other spot orders find this structure by the name SpotMask and its first
			/// child.
			/// </summary>
			protected void Action()
			{
				EmptyBuilder builder = new EmptyBuilder();
				builder.SetName( "SpotMask" );
				builder.SetSize( rect.size );
				builder.SetPosition( rect.center );
				builder.SetParent( Scene.comic.transform );
				mask = builder.Show<RectTransform>();
				mask.gameObject.AddComponent<RectMask2D>();
				Transform comicTr = Scene.ShowComic( mask ).transform;
				comicTr.localPosition = rect.center * -1f;
				comicTr.GetComponent<Image>().color = Scene.comic.GetComponent<Image>().color;
			}
		}
		
		/// <summary>
		/// Builds the spot like SetSpot but dims the outer page gradually. The colour is tweened on
		/// a hidden temporary GameObject with a SpriteRenderer, from the page's current colour to
		/// its quarter-brightness version, and each update copies the value to the page. If a spot
		/// already exists it finishes without changes.
		/// </summary>
		class FadeSpot : SetSpot
		{
			float time;
			Color color;
			GameObject temp;
			
			public FadeSpot( float time, Rect rect ) : base( rect )
			{
				this.time = time;
			}
			
			public FadeSpot( float time, Vector2 bottomLeftPos, Vector2 size ) : base( bottomLeftPos, size )
			{
				this.time = time;
			}
			
			public FadeSpot( float time, float leftX, float bottomY, float width, float height ) : base( leftX, bottomY, width, height )
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				if( Scene.comic.transform.Find( "SpotMask" ) != null )
				{
					IsFinish = true;
					return;
				}
				Action();
				Image image = Scene.comic.GetComponent<Image>();
				temp = new GameObject();
				temp.SetActive( false );
				temp.AddComponent<SpriteRenderer>().color = image.color;
				this.color = GetSpotBackColor( image.color );
				LeanTween.color( temp, this.color, time ).setOnUpdateColor( color =>
				{
					image.color = color;
				} ).setOnComplete( () =>
				{
					Destroy( temp );
					IsFinish = true;
				} );
			}
			
			/// <summary>
			/// Stopping cancels the carrier tween and jumps to the fully dimmed colour computed at
			/// start.
			/// </summary>
			protected override void StopAction()
			{
				LeanTween.cancel( temp );
				Destroy( temp );
				Scene.comic.GetComponent<Image>().color = color;
			}
		}
		
		/// <summary>
		/// Animates the spot window to a new rectangle over time. Without a spot, one covering the
		/// page's whole rect is created first, which also dims the outer page, so the move starts
		/// from the full page. The mask moves to the rectangle's centre and resizes, while the page
		/// copy moves to the negative centre to stay aligned with the page underneath.
		/// </summary>
		class MoveSpot : ComicScript
		{
			float time;
			Rect rect;
			RectTransform mask;
			
			public MoveSpot( float time, Rect rect )
			{
				this.time = time;
				this.rect = rect;
			}
			public MoveSpot( float time, Vector2 bottomLeftPos, Vector2 size )
			{
				this.time = time;
				this.rect = new Rect( bottomLeftPos, size );
			}
			public MoveSpot( float time, float leftX, float bottomY, float width, float height )
			{
				this.time = time;
				this.rect = new Rect( leftX, bottomY, width, height );
			}
			
			public override void StartAction()
			{
				mask = Scene.comic.transform.Find( "SpotMask" ) as RectTransform;
				if( mask == null )
				{
					new SetSpot( Scene.comic.GetComponent<RectTransform>().rect ).StartAction();
					mask = Scene.comic.transform.Find( "SpotMask" ) as RectTransform;
				}
				LeanTween.moveLocal( mask.gameObject, rect.center, time );
				LeanTween.size( mask, rect.size, time );
				// Completion is taken from the copy's move, which has the same duration as the
				// other two tweens.
				LeanTween.moveLocal( mask.GetChild(0).gameObject, rect.center * -1f, time ).setOnComplete( () => IsFinish = true );
			}
			
			/// <summary>
			/// Cancels the mask's tweens and snaps mask and copy to the target rectangle.
			/// </summary>
			protected override void StopAction()
			{
				LeanTween.cancel( mask.gameObject );
				mask.localPosition = rect.center;
				mask.sizeDelta = rect.size;
				mask.GetChild(0).localPosition = rect.center * -1f;
			}
		}
		
		/// <summary>
		/// Removes the spotlight. It first brings the outer page to the copy's colour, so the page
		/// looks the same once the brighter copy is gone. With time above zero that change is
		/// tweened through a hidden carrier object, as in FadeSpot; without a spot it just
		/// finishes.
		/// </summary>
		class DestroySpot : ComicScript
		{
			float time;
			GameObject temp;
			Transform mask;
			Image image;
			
			public DestroySpot( float time = 0f )
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				mask = Scene.comic.transform.Find( "SpotMask" );
				if( mask == null )
				{
					IsFinish = true;
					return;
				}
				image = Scene.comic.GetComponent<Image>();
				if( time > 0f )
				{
					temp = new GameObject();
					temp.SetActive( false );
					temp.AddComponent<SpriteRenderer>().color = image.color;
					LeanTween.color( temp, mask.GetComponentInChildren<Image>().color, time ).setOnUpdateColor( color =>
					{
						image.color = color;
					} ).setOnComplete( () =>
					{
						Destroy( temp );
						// Unity destroys an object only at the end of the frame. Detaching it
						// first means Find("SpotMask") stops returning the dying mask right away.
						mask.parent = null;
						Destroy( mask.gameObject );
						IsFinish = true;
					} );
				}
				else
				{
					image.color = mask.GetComponentInChildren<Image>().color;
					mask.parent = null;
					Destroy( mask.gameObject );
					IsFinish = true;
				}
			}
			
			protected override void StopAction()
			{
				image.color = mask.GetComponentInChildren<Image>().color;
				mask.parent = null;
				Destroy( mask.gameObject );
				Destroy( temp );
			}
		}
		
		/// <summary>
		/// Clips the page to a resizable window. The first time, while the page sits directly under
		/// the main canvas, an empty RectTransform sized like the page is created with RectMask2D,
		/// moved to the first sibling position, and made the page's parent. Later calls reuse that
		/// parent. Constructors without a size use zero, which closes the window completely.
		/// </summary>
		class ScaleWipe : ComicScript
		{
			protected RectTransform target;
			Vector2 size;
			float time;
			
			public ScaleWipe() : base()
			{
				time = 0f;
				size = Vector2.zero;
			}
			public ScaleWipe( float time ) : base()
			{
				this.time = time;
				size = Vector2.zero;
			}
			
			public ScaleWipe( Vector2 size ) : base()
			{
				time = 0f;
				this.size = size;
			}
			public ScaleWipe( float time, Vector2 size ) : base()
			{
				this.time = time;
				this.size = size;
			}
			
			public ScaleWipe( float width, float height ) : base()
			{
				time = 0f;
				size = new Vector2( width, height );
			}
			public ScaleWipe( float time, float width, float height ) : base()
			{
				this.time = time;
				size = new Vector2( width, height );
			}
			
			public override void StartAction()
			{
                if( Scene.comic.transform.parent == Util.GetMainCanvas( true ).transform )
                {
                    EmptyBuilder builder = new EmptyBuilder();
                    builder.SetSize( Scene.comic.GetComponent<RectTransform>().sizeDelta );
                    target = builder.Show<RectTransform>();
                    target.gameObject.AddComponent<RectMask2D>();
                    target.SetAsFirstSibling();
                    Scene.comic.transform.SetParent( target );
                }
                else
                {
                    target = Scene.comic.transform.parent as RectTransform;
                }
                Action();
			}
			
			/// <summary>
			/// A time of zero or less applies the size at once and finishes.
			/// </summary>
			protected void Action()
            {
                if (time > 0f)
                {
                    LeanTween.size(target, size, time).setOnComplete(() => IsFinish = true);
                }
                else
                {
                    target.sizeDelta = size;
                    IsFinish = true;
                }
            }
			
			/// <summary>
			/// Stopping sets the final size and cancels the running tween on the window.
			/// </summary>
			protected override void StopAction()
			{
				target.sizeDelta = size;
				LeanTween.cancel( target.gameObject );
			}
		}
		
		/// <summary>
		/// The same resizing, applied to the spot mask instead of a wipe window. A missing spot is
		/// first created over the page's whole rect.
		/// </summary>
		class ScaleSpot : ScaleWipe
		{
			public ScaleSpot() : base() { }
			public ScaleSpot( float time ) : base( time ) { }
			public ScaleSpot( Vector2 size ) : base( size ) { }
			public ScaleSpot( float time, Vector2 size ) : base( time, size ) { }
			public ScaleSpot( float width, float height ) : base( width, height ) { }
			public ScaleSpot( float time, float width, float height ) : base( time, width, height ) { }
			
			public override void StartAction()
			{
				target = Scene.comic.transform.Find( "SpotMask" ) as RectTransform;
				if( target == null )
				{
					new SetSpot( Scene.comic.GetComponent<RectTransform>().rect ).StartAction();
					target = Scene.comic.transform.Find( "SpotMask" ) as RectTransform;
				}
				Action();
			}
		}
		
		/// <summary>
		/// Reopens a wipe. It finishes at once when the page has no wipe window; otherwise it runs
		/// an inner ScaleWipe back to full size. Action starts the inner order and polls it once
		/// per frame. When the inner order finishes, this one finishes, disposes the poll and runs
		/// EndAction. AddTo ties the poll to the scene object.
		/// </summary>
		class OpenWipe : ComicScript
		{
			protected float time;
			protected ComicScript script;
			IDisposable disposable;
			
			public OpenWipe( float time = 0f )
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				if( Scene.comic.transform.parent == Util.GetMainCanvas( true ).transform )
				{
					IsFinish = true;
					return;
				}
				// The target is the page's own sizeDelta, the size the window had when ScaleWipe
				// created it.
				script = new ScaleWipe( time, Scene.comic.GetComponent<RectTransform>().sizeDelta );
				Action();
			}
			
			protected void Action()
			{
				script.StartAction();
				disposable = Observable.EveryUpdate().Where( _ => script.IsFinish ).Subscribe( _ =>
				{
					IsFinish = true;
					disposable.Dispose();
					EndAction();
				} ).AddTo( Scene );
			}
			
			/// <summary>
			/// Stopping forwards the stop to the inner order and still runs EndAction, so
			/// subclasses clean up in both cases.
			/// </summary>
			protected override void StopAction()
			{
				script.Stop();
				disposable.Dispose();
				EndAction();
			}
			
			protected virtual void EndAction()
			{}
		}
		
		/// <summary>
		/// Grows the spot back over the page's whole rect with MoveSpot. It then gives the outer
		/// page the copy's colour and destroys the mask, so the spotlight ends without a visible
		/// jump. Without a spot it finishes at once.
		/// </summary>
		class OpenSpot : OpenWipe
		{
			Transform target;
			
			public OpenSpot( float time ) : base( time ) { }
			
			public override void StartAction()
			{
				target = Scene.comic.transform.Find( "SpotMask" );
				if( target == null )
				{
					IsFinish = true;
					return;
				}
				script = new MoveSpot( time, Scene.comic.GetComponent<RectTransform>().rect );
				Action();
			}
			
			protected override void EndAction()
			{
				Scene.comic.GetComponent<Image>().color = target.GetComponentInChildren<Image>().color;
				Destroy( target.gameObject );
			}
		}
		
		/// <summary>
		/// Overlay image named comic_mist and found with GameObject.Find, so only one exists at a
		/// time. A second SetMist or FadeMist while one exists finishes without changing it. Unlike
		/// SetColor, the alpha is kept as given.
		/// </summary>
		class SetMist : ComicScript
		{
			protected Image mist;
			protected Color color;
			
			public SetMist() : base()
			{
				color = Color.white;
			}
			
			public SetMist( Color color )
			{
				this.color = color;
			}
			public SetMist( int red, int green, int blue, int alpha = 255 )
			{
				color = Util.GetColor( red, green, blue, alpha );
			}
			
			public override void StartAction()
			{
				if( GameObject.Find( "comic_mist" ) != null )
				{
					IsFinish = true;
					return;
				}
				ImageBuilder builder = new ImageBuilder( "2d/image/comic/comic_mist", -1, false );
				builder.SetName( "comic_mist" );
				builder.SetSize( Vector2.zero );
				builder.NonRaycastTarget( true );
				// Anchors from 0 to 1 with a zero size delta stretch the overlay over its whole
				// parent.
				builder.SetAnchorMax( Vector2.one );
				builder.SetAnchorMin( Vector2.zero );
				mist = builder.Show<Image>();
				// Sibling index 1 places it right after the first sibling, so it draws above that
				// one.
				mist.transform.SetSiblingIndex( 1 );
				Action();
			}
			
			protected virtual void Action()
			{
				mist.color = color;
				IsFinish = true;
			}
		}
		
		class FadeMist : SetMist
		{
			float time;
			
			public FadeMist( float time ) : base()
			{
				this.time = time;
			}
			
			public FadeMist( float time, Color color ) : base( color )
			{
				this.time = time;
			}
			public FadeMist( float time, int red, int green, int blue, int alpha = 255 ) : base( red, green, blue, alpha )
			{
				this.time = time;
			}
			
			/// <summary>
			/// Starts from the target RGB at zero alpha and tweens alpha up to the colour's own
			/// alpha; Color.black gives 1.
			/// </summary>
			protected override void Action()
			{
				Color alphaColor = color;
				alphaColor.a = 0f;
				mist.color = alphaColor;
				LeanTween.alpha( mist.rectTransform, color.a, time ).setOnComplete( () => IsFinish = true );
			}
			
			/// <summary>
			/// Stopping cancels the alpha tween and shows the mist at its full colour.
			/// </summary>
			protected override void StopAction()
			{
				LeanTween.cancel( mist.gameObject );
				mist.color = color;
			}
		}
		
		/// <summary>
		/// Fades the mist's alpha to zero over time, then destroys it; with time 0 it is destroyed
		/// at once. If no mist exists it just finishes.
		/// </summary>
		class OpenMist : ComicScript
		{
			float time;
			GameObject mist;
			
			public OpenMist( float time = 0f )
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				mist = GameObject.Find( "comic_mist" );
				if( mist == null )
				{
					IsFinish = true;
					return;
				}
				if( time > 0f )
				{
					// Destruction waits for the fade, so the overlay stays visible while it fades.
					LeanTween.alpha( mist.GetComponent<RectTransform>(), 0f, time ).setOnComplete( () =>
					{
						Destroy( mist );
						IsFinish = true;
					} );
				}
				else
				{
					Destroy( mist );
					IsFinish = true;
				}
			}
			
			protected override void StopAction()
			{
				LeanTween.cancel( mist );
				Destroy( mist );
			}
		}
		
		/// <summary>
		/// Opens the next speech balloon. It fades out the first child named speechSeal found on
		/// the page, and its twin in the spot copy if there is one, then destroys both and counts
		/// the balloon in speechProgress.
		/// </summary>
		class OpenSpeech : ComicScript
		{
			float time;
			Transform seal;
			Transform spot;
			GameObject temp;
			
			public OpenSpeech( float time = 0f ) : base()
			{
				this.time = time;
			}
			
			public override void StartAction()
			{
				seal = Scene.comic.transform.Find( "speechSeal" );
				// With no seal left, nothing is counted and the order just finishes.
				if( seal == null )
				{
					IsFinish = true;
					return;
				}
				SearchSpot();
				if( time > 0f )
				{
					temp = new GameObject();
					temp.SetActive( false );
					temp.AddComponent<SpriteRenderer>();
					// A hidden SpriteRenderer carrier drives the alpha. Its colour starts at the
					// renderer's default white and tweens to Color.clear, so alpha falls from 1 to
					// 0 over time.
					float alpha = 1f;
					LeanTween.color( temp, Color.clear, time ).setOnUpdateColor( color =>
					{
						alpha = color.a;
					} ).setOnComplete( () =>
					{
						Destroy( temp );
						EndAction();
					} );
					Image sealImage = seal.GetComponent<Image>();
					Image spotImage = null;
					// Each LateUpdate writes only the current alpha onto the seal and its spot
					// twin, leaving the RGB that the page's colour sync set. The twin is looked up
					// again each frame until found, since a spot may be created while the fade
					// runs.
					seal.LateUpdateAsObservable().Subscribe( _ =>
					{
						Color sealToBeColor = sealImage.color;
						sealToBeColor.a = alpha;
						sealImage.color = sealToBeColor;
						if( spot == null && !SearchSpot() ) return;
						spotImage = spotImage ?? spot.GetComponent<Image>();
						sealToBeColor = spotImage.color;
						sealToBeColor.a = alpha;
						spotImage.color = sealToBeColor;
					} );
				}
				else
				{
					EndAction();
				}
			}
			
			/// <summary>
			/// The twin is the first child of the page copy inside SpotMask, which is the copy's
			/// first seal created by ShowComic.
			/// </summary>
			bool SearchSpot()
			{
				spot = Scene.comic.transform.Find( "SpotMask" );
				if( spot != null )
				{
					spot = spot.GetChild(0).GetChild(0);
					return true;
				}
				return false;
			}
			
			protected override void StopAction()
			{
				LeanTween.cancel( temp );
				Destroy( temp );
				EndAction();
			}
			
			/// <summary>
			/// The count rises once per opened balloon. ShowComic's colour sync uses that
			/// difference to drop destroyed seals from its list.
			/// </summary>
			void EndAction()
			{
				Destroy( seal.gameObject );
				if( spot != null )
				{
					Destroy( spot.gameObject );
				}
				Scene.speechProgress++;
				IsFinish = true;
			}
		}
		
		/// <summary>
		/// Returns the page to its untouched state after a skip: origin position, scale 1, white,
		/// no children, back under the main canvas with any wipe window destroyed, and no mist.
		/// speechProgress becomes int.MaxValue, so no later ShowComic call creates seals and the
		/// colour sync empties its list.
		/// </summary>
		class ResetComic : ComicScript
		{
			public ResetComic() : base() { }
			
			public override void StartAction()
			{
                RectTransform t = Scene.comic.GetComponent<RectTransform>();
                t.localPosition = Vector2.zero;
                t.localScale = Vector2.one;
                // Destroy takes effect only at the end of the frame, so childCount stays the same
                // during this loop and every child is reached.
                for( int i = 0; i < t.childCount; i++ )
                {
                    Destroy( t.GetChild(i).gameObject );
                }
                Scene.comic.GetComponent<Image>().color = Color.white;
                Transform parent = t.parent;
                // A parent other than the main canvas is the window built by ScaleWipe. The page
                // is moved out first, then the window is destroyed.
                if( parent != Util.GetMainCanvas( true ).transform )
                {
                    Scene.comic.transform.SetParent( Util.GetMainCanvas( true ).transform );
                    Destroy( parent.gameObject );
                }
                UnityEngine.Object.Destroy(GameObject.Find("comic_mist"));
                Scene.speechProgress = int.MaxValue;
				IsFinish = true;
			}
		}
	}
}
