/*
 * Turns touch input into camera pan and zoom, easing the camera toward a target each frame. Start
 * records the camera's starting position and orthographic size, which later bound zoom-out. Update
 * chooses single-touch or two-touch mode from mouse-button state and Global flags, anchors the
 * gesture on its first frame, then turns drag into pan and finger spread into zoom. In
 * single-touch move mode, a finger in a band along a screen edge keeps pushing the view, with
 * IsMoveSpaceX/Y and IsInSideOfMoveArea deciding the band and the hold. Several Global flags are
 * read and written here, so gesture state is shared with code outside this class.
 */
using UnityEngine;

public class CameraPinch : MonoBehaviour
{
    /// <summary>
    /// The camera being moved; Start and Update use it without a null check, so it must be
    /// assigned.
    /// </summary>
    public Camera camControl;

    /// <summary>
    /// Screen ratios read from Global in Start; they scale the pixel sizes of the edge bands and of
    /// the footer and ad strip.
    /// </summary>
    public float ratioWidth;
    public float ratioHeight;

	// Use this for initialization
	void Start ()
    {
        // The start position bounds depth and anchors the pan limits; the work position starts
        // there so that easing begins from where the camera already is.
        vecOrgPosForCamera = camControl.transform.position;
        vecWorkPos = vecOrgPosForCamera;

        if( orthoMode ) {
            // In orthographic mode the starting size becomes the largest allowed size, so the view
            // can never zoom out past where it began.
            valOrgScaleForOrtho2D = camControl.orthographicSize;
            valWorkScale = valOrgScaleForOrtho2D;
        }

        ratioWidth  = Global.GetWidthOfScreenRatio( true );
        ratioHeight = Global.GetHeightOfScreenRatio( true );
        flgInit = true;
    }
    /// <summary>
    /// Classifies a point against the left and right bands, each moveSpaceSize times ratioWidth
    /// wide: with 100, ratio 1 and a 1000-pixel screen, x ≤ 100 is LEFT and x ≥ 900 is RIGHT.
    /// Holding the middle button gives NONE, and LEFT wins when the bands overlap.
    /// </summary>
    private CAM_PINCH_MOVE_X_AREA_TYPE IsMoveSpaceX( float startY , Vector3 pos ) {
        float space         = moveSpaceSize * ratioWidth;
        float spaceOfs      = Screen.width - space;

        if( Input.GetMouseButton( 2 ) ) {
            return CAM_PINCH_MOVE_X_AREA_TYPE.NONE;
        }
        if( pos.x <= space ) {
            return CAM_PINCH_MOVE_X_AREA_TYPE.LEFT;
        } else if( pos.x >= spaceOfs ) {
            return CAM_PINCH_MOVE_X_AREA_TYPE.RIGHT;
        }
        return CAM_PINCH_MOVE_X_AREA_TYPE.NONE;
    }
    /// <summary>
    /// Does the same for the vertical bands, but the bottom band starts above startY, the footer
    /// and ad height: with band 100, ratio 1 and startY 184, y ≤ 284 is BOTTOM and y ≥
    /// Screen.height − 100 is TOP.
    /// </summary>
    private CAM_PINCH_MOVE_Y_AREA_TYPE IsMoveSpaceY( float startY , Vector3 pos ) {
        float space         = moveSpaceSize * ratioHeight + startY;
        float spaceOfs      = Screen.height - (moveSpaceSize * ratioHeight);

        if( Input.GetMouseButton( 2 ) ) {
            return CAM_PINCH_MOVE_Y_AREA_TYPE.NONE;
        }
        if( pos.y <= space ) {
            return CAM_PINCH_MOVE_Y_AREA_TYPE.BOTTOM;
        } else if( pos.y >= spaceOfs ) {
            return CAM_PINCH_MOVE_Y_AREA_TYPE.TOP;
        }
        return CAM_PINCH_MOVE_Y_AREA_TYPE.NONE;
    }
    /// <summary>
    /// Decides whether a finger that started in an edge band is still holding there. For the band
    /// recorded on entry, the result is true while the point stays in that band and has not moved
    /// outward by 10 pixels or more since vecFirstTouchBack. A true result on either axis is
    /// enough.
    /// </summary>
    private bool IsInSideOfMoveArea( float startY , Vector3 pos ) {
        float space         = moveSpaceSize * ratioWidth;
        float spaceY        = moveSpaceSize * ratioHeight + startY;
        float spaceOfs      = Screen.width - space;
        float spaceOfsY     = Screen.height - (moveSpaceSize * ratioHeight);
        float accuracy      = 10f;
        bool  result        = false;
        // This is the offset from the last accepted position, so a positive x means the finger
        // moved left.
        Vector3 vecTemp     = vecFirstTouchBack - pos;

        switch( enumMoveXAreaType ) {
            case CAM_PINCH_MOVE_X_AREA_TYPE.RIGHT:
                if( pos.x >= spaceOfs ) {
                    // Any value ≥ 0 is also > −10, so this reduces to pos.x < back.x + 10: a
                    // rightward move under 10 pixels still counts as holding.
                    if( vecTemp.x >= 0 || vecTemp.x > -accuracy ) {
                        result = true;
                    }
                } break;
            case CAM_PINCH_MOVE_X_AREA_TYPE.LEFT:
                if( pos.x <= space ) {
                    if( vecTemp.x <= 0 || vecTemp.x < accuracy ) {
                        result = true;
                    }
                } break;
            default:break;
        }

        switch( enumMoveYAreaType ) {
            case CAM_PINCH_MOVE_Y_AREA_TYPE.TOP:
                if( pos.y >= spaceOfsY ) {
                    if( vecTemp.y >= 0 || vecTemp.y > -accuracy ) {
                        result = true;
                    }
                } break;
            case CAM_PINCH_MOVE_Y_AREA_TYPE.BOTTOM:
                if( pos.y <= spaceY ) {
                    if( vecTemp.y <= 0 || vecTemp.y < accuracy ) {
                        result = true;
                    }
                } break;
            default:break;
        }

        return result;
    }

    /// <summary>
    /// These are pixel heights, before ratioHeight scaling, of the bottom strip in which Update
    /// ignores touches; the ad parts count unless Global.hideAds is set.
    /// </summary>
    public float footerBaseHeightSize = 80f;
    public float adBaseHeightSize  = 100f;
    public float adBaseHeightOfs = 4f;

    /// <summary>
    /// These are the edge-band width in pixels before ratio scaling, and the largest per-frame push
    /// that an edge touch adds to the pan.
    /// </summary>
    public float moveSpaceSize = 100f;
    public float moveSpaceAddMax = 20f;

    // Update is called once per frame
    public bool orthoMode = true;
	void Update ()
    {
        // flgInit is true only on the first Update; that frame runs one pass with both points at
        // zero, seeding the targets from the camera's current state.
        bool    flgInitMove     = flgInit;
        int     fingerCountSPos = -1;
        int     fingerCountEPos = -1;

        flgInit = false;

        // Holding buttons 0 and 1 selects a pinch using touches 0 and 1. Button 0 alone selects
        // single-touch mode, where both points are touch 0 and the spread is zero, so only panning
        // happens.
        if( Input.GetMouseButton( 0 ) && Input.GetMouseButton( 1 ) && !Input.GetMouseButton( 2 )
                && Global.singleTouchForCameraPinch ) {
            fingerCountSPos = 0;
            fingerCountEPos = 1;

            flgSingleTouch  = false;
        } else if( flgInitMove || Input.GetMouseButton( 0 ) && !Input.GetMouseButton( 1 ) && !Input.GetMouseButton( 2 )
                && ( Global.singleTouchForCameraPinch || Global.singleTouchMoveForCameraPinch ) ) {
            fingerCountSPos = 0;
            fingerCountEPos = 0;

            flgSingleTouch  = true;
        }

        // A switch between modes, or releasing button 0, drops the anchor so the next active frame
        // re-anchors from the camera's current position instead of jumping. Edge-band tracking
        // survives a mode switch but not a release.
        if( flgSingleTouch != flgSingleTouchBack || !Input.GetMouseButton( 0 ) ) {
            flgFirstTouch= false;
            Global.movingForCameraPinch = false;
            Global.singleTouchMoveForCameraPinch = false;

            vecFirstTouchAdd                = new Vector3( 0f , 0f , 0f );
            vecFirstTouchAddTotal           = new Vector3( 0f , 0f , 0f );

            if( !Input.GetMouseButton( 0 ) ) {
                flgInSideOfMoveArea         = false;
                enumMoveXAreaType           = CAM_PINCH_MOVE_X_AREA_TYPE.NONE;
                enumMoveYAreaType           = CAM_PINCH_MOVE_Y_AREA_TYPE.NONE;
            }
        }

        if( fingerCountSPos >= 0 && fingerCountEPos >= 0 ) {
            if( Input.multiTouchEnabled || flgInitMove ) {
                // On the seeding pass both points are zero and no touches are read.
                Vector3 posOne      = (Vector3)( flgInitMove ? new Vector2( 0f , 0f ) : Input.touches[ fingerCountSPos ].position );
                Vector3 posTwo      = (Vector3)( flgInitMove ? new Vector2( 0f , 0f ) : Input.touches[ fingerCountEPos ].position );

                Vector3 vecCenter   = posOne + posTwo;
                vecCenter.x         /= 2f;
                vecCenter.y         /= 2f;
                vecCenter.z         /= 2f;

                if( !Global.setPieceForCameraPinch ) {
                    Global.movingForCameraPinch = true;
                } else {
                    Global.movingForCameraPinch = false;
                }

                // This is the height of the bottom strip: with the defaults, (80 + 100 + 4) ×
                // ratioHeight = 184 × ratioHeight, or 80 × ratioHeight when ads are hidden.
                float   headerOfsY  = ( Global.hideAds ? footerBaseHeightSize : ( footerBaseHeightSize + adBaseHeightSize + adBaseHeightOfs ) )
                                    * ratioHeight;

                // なぜか２本目の指を置くとy=0の位置の値が取れてくるので補正
                if( !flgInitMove ) {
                    // Returning here also skips the easing below, so the camera holds still for
                    // that frame.
                    if( posOne.y <= headerOfsY || posTwo.y <= headerOfsY ) {
                        return;
                    }
                }

                if( fingerCountSPos == fingerCountEPos && Global.singleTouchMoveForCameraPinch ) {
                    CAM_PINCH_MOVE_X_AREA_TYPE  typeX = IsMoveSpaceX( headerOfsY , posOne );
                    CAM_PINCH_MOVE_Y_AREA_TYPE  typeY = IsMoveSpaceY( headerOfsY , posOne );

                    // In single-touch move mode, a finger outside every band with no hold active
                    // does not move the camera.
                    if( typeX == CAM_PINCH_MOVE_X_AREA_TYPE.NONE &&
                            typeY == CAM_PINCH_MOVE_Y_AREA_TYPE.NONE && !flgInSideOfMoveArea ) {
                        // Setting the back flag opposite to flgSingleTouch, then returning before
                        // it is stored at the end, makes the next frame see a mode switch and run
                        // the reset.
                        flgSingleTouchBack                      = flgSingleTouch ? false : true;

                        Global.firstSetPieceForCameraPinch      = false;
                        return;
                    }
                    // On the first frame of a piece-setting touch that starts in a band, this
                    // remembers which band was hit and where, and starts the hold.
                    if( Global.firstSetPieceForCameraPinch ) {
                        enumMoveXAreaType                       = typeX;
                        enumMoveYAreaType                       = typeY;
                        vecFirstTouchBack                       = posOne;
                        flgInSideOfMoveArea                     = true;

                        Global.firstSetPieceForCameraPinch      = false;
                    }

                    // While holding, each frame only records the position and returns, so neither
                    // pan nor edge push happens. Moving outward 10 pixels or more in one frame, or
                    // leaving the band, ends the hold and falls through to normal movement.
                    if( flgInSideOfMoveArea ) {
                        if( IsInSideOfMoveArea( headerOfsY , posOne ) ) {
                            vecFirstTouchBack = posOne;
                            return;
                        }
                        flgInSideOfMoveArea = false;
                    }
                }

                // The spread is zero in single-touch mode.
                float distancePos   = Vector3.Distance( posOne , posTwo );

                // The first active frame anchors the gesture; later frames measure drag and spread
                // against these values rather than from frame to frame.
                if( !flgFirstTouch ) {
                    vecFirstTouchPos                    = vecCenter;
                    vecSetPosForCamera                  = camControl.transform.position;
                    valSetDstForTouch                   = distancePos;
                    if( orthoMode ) {
                        valSetScaleForOrtho2D           = camControl.orthographicSize;
                    }
                }

                // The edge push, skipped on the anchoring frame, maps depth into a band linearly
                // to 0..moveSpaceAddMax. With band 100, ratio 1 and max 20 the scale is 0.2, so x
                // = 50 adds (100 − 50) × 0.2 = 10 and x = 0 adds 20. The right and top bands give
                // negative values, and an axis outside its bands keeps its last value until the
                // reset.
                if( Global.singleTouchMoveForCameraPinch && flgFirstTouch ) {
                    float spaceX        = moveSpaceSize * ratioWidth;
                    float spaceY        = moveSpaceSize * ratioHeight + headerOfsY;
                    float spaceOfsX     = Screen.width - spaceX;
                    float spaceOfsY     = Screen.height - ( moveSpaceSize * ratioHeight );
                    float moveScaleX    = moveSpaceAddMax / ( moveSpaceSize * ratioWidth );
                    float moveScaleY    = moveSpaceAddMax / ( moveSpaceSize * ratioHeight );

                    if( posOne.x <= spaceX ) {
                        vecFirstTouchAdd.x      = ( spaceX - posOne.x ) * moveScaleX;
                        if( vecFirstTouchAdd.x > moveSpaceAddMax ) {
                            vecFirstTouchAdd.x  = moveSpaceAddMax;
                        }
                    } else if( posOne.x >= spaceOfsX ) {
                        vecFirstTouchAdd.x      = ( spaceOfsX - posOne.x ) * moveScaleX;
                        if( vecFirstTouchAdd.x < -moveSpaceAddMax ) {
                            vecFirstTouchAdd.x  = -moveSpaceAddMax;
                        }
                    }

                    if( posOne.y <= spaceY ) {
                        vecFirstTouchAdd.y      = ( spaceY - posOne.y ) * moveScaleY;
                        if( vecFirstTouchAdd.y > moveSpaceAddMax ) {
                            vecFirstTouchAdd.y  = moveSpaceAddMax;
                        }
                    } else if( posOne.y >= spaceOfsY ) {
                        vecFirstTouchAdd.y      = ( spaceOfsY - posOne.y ) * moveScaleY;
                        if( vecFirstTouchAdd.y < -moveSpaceAddMax ) {
                            vecFirstTouchAdd.y  = -moveSpaceAddMax;
                        }
                    }
                }

                // The push accumulates every frame, so holding near an edge keeps scrolling; only
                // x and y are clamped, to ±5000.
                vecFirstTouchAddTotal               += vecFirstTouchAdd;
                vecFirstTouchAddTotal               = VecReap( vecFirstTouchAddTotal , 5000f );

                flgFirstTouch                       = true;

                // The accumulated push acts as extra finger travel, and since rv is the anchor
                // minus the current point, the camera moves opposite to the finger.
                Vector3 vecTemp                     = vecCenter + vecFirstTouchAddTotal;

                Vector3 rv                          = vecFirstTouchPos - vecTemp;

                float valAddScale                   = 0f;
                // orthoMode decides how spread becomes zoom. Perspective mode moves z by 0.05 per
                // pixel of spread change. Orthographic mode shrinks the size by 0.02 per pixel, so
                // going from 300 to 400 pixels apart turns size 5 into 3.
                if( !orthoMode ) {
                    rv.z                            = ( distancePos - valSetDstForTouch ) * vecAccuracyForMove.z;
                } else {
                    valAddScale                     = ( valSetDstForTouch - distancePos ) * valAccuracyForOrtho2D;
                }
                valSetScale                         = valSetScaleForOrtho2D + valAddScale;
                // The size stays between 2 and the starting size.
                if( valSetScale > valOrgScaleForOrtho2D ) {
                    valSetScale                     = valOrgScaleForOrtho2D;
                } else if( valSetScale < valMinScaleForOrtho2D ) {
                    valSetScale                     = valMinScaleForOrtho2D;
                }

                float valScaleOrg  = valOrgScaleForOrtho2D - valSetScale;

                // Depth stays between the starting z and vecMaxPosForCamera.z. In orthographic
                // mode rv.z is zero, because touch points have no z.
                vecSetPos.z                         = vecSetPosForCamera.z + rv.z;
                if( vecSetPos.z < vecOrgPosForCamera.z ) {
                    vecSetPos.z                     = vecOrgPosForCamera.z;
                } else if( vecSetPos.z > vecMaxPosForCamera.z ) {
                    vecSetPos.z                     = vecMaxPosForCamera.z;
                }

                rv.z = vecOrgPosForCamera.z - vecSetPos.z;
                // valScaleM measures zoom-in from the start: 1.2 times the size reduction, or the
                // distance moved in z. It is zero when not zoomed.
                float valScaleM = orthoMode ? valScaleOrg * valAccuracyOfsForOrtho2D : Mathf.Abs( rv.z );

                rv.x *= vecAccuracyForMove.x;
                rv.y *= vecAccuracyForMove.y;

                // Deeper zoom divides the pan by valScaleM × 0.4; going from size 5 to 3 gives
                // valScaleM 2.4 and a divisor of 0.96.
                if( valScaleM > 0 ) {
                    rv.x /= ( valScaleM * vecAccuracyForScaleMove.x );
                    rv.y /= ( valScaleM * vecAccuracyForScaleMove.y );
                }

                vecSetPos.x                         = vecSetPosForCamera.x + rv.x;
                vecSetPos.y                         = vecSetPosForCamera.y + rv.y;

                // Pan is bounded around world x = 0 and y = 0 by ±valScaleM × 0.45 and ±valScaleM
                // × 0.6. valScaleM 2.4 allows ±1.08 and ±1.44, and with no zoom both ranges are
                // zero, which forces x and y to 0.
                float valRangeX                     = valScaleM * vecAccuracyForScale.x;
                float valRangeY                     = valScaleM * vecAccuracyForScale.y;

                if( vecSetPos.x > valRangeX ) {
                    vecSetPos.x = valRangeX;
                }
                if( vecSetPos.y > valRangeY ) {
                    vecSetPos.y = valRangeY;
                }
                if( vecSetPos.x < -valRangeX ) {
                    vecSetPos.x = -valRangeX;
                }
                if( vecSetPos.y < -valRangeY ) {
                    vecSetPos.y = -valRangeY;
                }

                rv.x                                = vecOrgPosForCamera.x - vecSetPos.x;
                rv.y                                = vecOrgPosForCamera.y - vecSetPos.y;

                // The anchor follows the finger each frame, so the finger adds only its last-frame
                // motion while the accumulated push carries the lasting offset.
                if( Global.singleTouchMoveForCameraPinch ) {
                    vecFirstTouchPos                = vecCenter;
                }
            }
        }

        // The camera moves a quarter of the remaining gap per frame: from 0 toward 1 it goes 0.25,
        // 0.4375, 0.578. This block is skipped only while every target is still zero.
        if( vecSetPos.x != 0 || vecSetPos.y != 0 || vecSetPos.z != 0 || valSetScale != 0 ) {
            vecWorkPos.x                            += ( vecSetPos.x - vecWorkPos.x ) / vecAnimeSpeed.x;
            vecWorkPos.y                            += ( vecSetPos.y - vecWorkPos.y ) / vecAnimeSpeed.y;
            vecWorkPos.z                            += ( vecSetPos.z - vecWorkPos.z ) / vecAnimeSpeed.z;
            valWorkScale                            += ( valSetScale - valWorkScale ) / valAnimeSpeed;

            camControl.transform.position           = vecWorkPos;

            if( orthoMode ) {
                camControl.orthographicSize         = valWorkScale;
            }
            // The position snaps to the target within 0.001, while the size keeps easing.
            if( Vector3.Distance( vecWorkPos , vecSetPos ) < 0.001f ) {
                vecWorkPos                          = vecSetPos;
            }
        }

        // The flag is stored for the mode-switch test at the start of the next frame.
        flgSingleTouchBack                          = flgSingleTouch;
    }

    /// <summary>
    /// Clamps x and y to ±val and leaves z alone; Vector3 is a struct, so the caller gets a
    /// modified copy.
    /// </summary>
    public Vector3 VecReap( Vector3 pos , float val ) {
        if( pos.x < -val ) {
            pos.x   = -val;
        }
        if( pos.y < -val ) {
            pos.y   = -val;
        }
        if( pos.x > val ) {
            pos.x   = val;
        }
        if( pos.y > val ) {
            pos.y   = val;
        }
        return pos;
    }

    /// <summary>
    /// False until a gesture is anchored, and cleared again by the reset block.
    /// </summary>
    private bool                        flgFirstTouch;

    /// <summary>
    /// The last accepted finger position while holding in an edge band.
    /// </summary>
    private Vector3                     vecFirstTouchBack       = new Vector3( 0 , 0 , 0 );
    private Vector3                     vecFirstTouchPos        = new Vector3( 0 , 0 , 0 );

    /// <summary>
    /// The per-frame edge push and its running sum, both zeroed by the reset block.
    /// </summary>
    private Vector3                     vecFirstTouchAdd        = new Vector3( 0 , 0 , 0 );
    private Vector3                     vecFirstTouchAddTotal   = new Vector3( 0 , 0 , 0 );

    /// <summary>
    /// Only z is read: it is the closest a perspective zoom may bring the camera.
    /// </summary>
    private Vector3                     vecMaxPosForCamera      = new Vector3( 0 , 0 , -5 );
    /// <summary>
    /// The camera position captured when the gesture is anchored; targets are offsets from it.
    /// </summary>
    private Vector3                     vecSetPosForCamera      = new Vector3( 0 , 0 , 0 );
    private Vector3                     vecOrgPosForCamera      = new Vector3( 0 , 0 , 0 );

    private float                       valSetScaleForOrtho2D;
    private float                       valOrgScaleForOrtho2D;
    private float                       valMinScaleForOrtho2D   = 2f;

    private float                       valWorkScale;
    private float                       valSetScale;

    private float                       valSetDstForTouch;

    /// <summary>
    /// These map pixels to world pan, pan bound per zoom unit, and pan divisor per zoom unit.
    /// </summary>
    private Vector3                     vecAccuracyForMove      = new Vector3( 0.05f  , 0.05f , 0.05f );
    private Vector3                     vecAccuracyForScale     = new Vector3( 0.45f , 0.6f  , 0.5f );
    private Vector3                     vecAccuracyForScaleMove = new Vector3( 0.4f , 0.4f , 0.4f );

    private float                       valAccuracyForOrtho2D   = 0.02f;
    private float                       valAccuracyOfsForOrtho2D  = 1.2f;

    /// <summary>
    /// The eased current values and their targets; each speed value divides the remaining gap every
    /// frame.
    /// </summary>
    private Vector3                     vecWorkPos              = new Vector3( 0f , 0f , 0f );
    private Vector3                     vecSetPos               = new Vector3( 0f , 0f , 0f );
    private Vector3                     vecAnimeSpeed           = new Vector3( 4f , 4f , 4f );
    private float                       valAnimeSpeed           = 4f;

    private bool                        flgInit                 = true;
    private bool                        flgSingleTouch;
    private bool                        flgSingleTouchBack;

    /// <summary>
    /// The hold state for an edge band entered on the first frame of a piece-setting touch.
    /// </summary>
    private bool                        flgInSideOfMoveArea;
    private CAM_PINCH_MOVE_X_AREA_TYPE  enumMoveXAreaType;
    private CAM_PINCH_MOVE_Y_AREA_TYPE  enumMoveYAreaType;

    public void OnGUI() {
    }

}
