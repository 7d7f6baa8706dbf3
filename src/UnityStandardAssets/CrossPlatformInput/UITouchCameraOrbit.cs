/*
 * Turns a UI drag into camera orbit input through CrossPlatformInputManager. Drag start presses
 * the virtual button "CameraTouchBegin", and drag start and each drag update write the pointer's
 * squared screen fraction to "CameraOrbitX" and "CameraOrbitY". Drag end releases the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class UITouchCameraOrbit : MonoBehaviour, IEventSystemHandler, IDragHandler, IBeginDragHandler, IEndDragHandler {
        public void OnBeginDrag( PointerEventData eventData )
        {
            CrossPlatformInputManager.SetButtonDown( "CameraTouchBegin" );
            Vector2 _position = new Vector2( eventData.position.x / Screen.width, eventData.position.y / Screen.height );
            // Squaring each screen fraction keeps on-screen values in 0..1 but weights them toward
            // the top and right edges; half width gives 0.5, then 0.25.
            _position = new Vector2( _position.x * _position.x, _position.y * _position.y );
            CrossPlatformInputManager.SetAxis("CameraOrbitX", _position.x );
            CrossPlatformInputManager.SetAxis("CameraOrbitY", _position.y );
        }


        public void OnDrag( PointerEventData pointerEventData )
        {
            Vector2 _position = new Vector2( pointerEventData.position.x / Screen.width, pointerEventData.position.y / Screen.height );
            _position = new Vector2( _position.x * _position.x, _position.y * _position.y );
            CrossPlatformInputManager.SetAxis("CameraOrbitX", _position.x );
            CrossPlatformInputManager.SetAxis("CameraOrbitY", _position.y );
        }


        public void OnEndDrag( PointerEventData eventData )
        {
            // The orbit axes are not reset here.
            CrossPlatformInputManager.SetButtonUp("CameraTouchBegin");
        }
    }
}
