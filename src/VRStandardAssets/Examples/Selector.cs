using UnityEngine;
using UnityEngine.Events;
using VRStandardAssets.Utils;

namespace VRStandardAssets.Examples
{
    // This script makes an object selectable by gaze:
    // while the gaze rests on the item and the camera is within reach,
    // it fills the selection bar and invokes OnSelected when the bar is full.
    public class Selector : MonoBehaviour
    {
        public float ReachRadius = 3;
        public UnityEngine.UI.Image SelectionBar;

        public UnityEvent OnOver = new UnityEvent();
        public UnityEvent OnOut = new UnityEvent();
        public UnityEvent OnSelected = new UnityEvent();

        private VRInteractiveItem m_InteractiveItem;
        private Transform cam;
        bool hovering;

        void Start()
        {
            cam = GameObject.Find("cam").GetComponent<Transform>();
            ResetBar();
        }

        private void OnEnable()
        {
            // Subscribe to the events of the item on this object.
            m_InteractiveItem = GetComponent<VRInteractiveItem>();
            m_InteractiveItem.OnOver += HandleOver;
            m_InteractiveItem.OnOut += HandleOut;
        }

        private void OnDisable()
        {
            // Unsubscribe from the events.
            m_InteractiveItem.OnOver -= HandleOver;
            m_InteractiveItem.OnOut -= HandleOut;
        }

        /// <summary>
        /// Adds 0.04 a frame while hovering within ReachRadius of the camera; a full bar selects
        /// once, then the bar resets.
        /// </summary>
        void Update()
        {
            if (hovering && Vector3.Distance(cam.position, transform.position) < ReachRadius)
            {
                SelectionBar.fillAmount += 0.04f;
                if (SelectionBar.fillAmount >= 1.0f)
                {
                    hovering = false;
                    ResetBar();
                    OnSelected.Invoke();
                }
            }
        }

        void HandleOver()
        {
            hovering = true;
            OnOver.Invoke();
        }

        void HandleOut()
        {
            hovering = false;
            OnOut.Invoke();
        }

        public void ResetBar()
        {
            SelectionBar.fillAmount = 0;
        }

        /// <summary>
        /// Called once the selector is enabled again: fills on where the gaze already rests.
        /// </summary>
        public void WakeUp()
        {
            ResetBar();
            hovering = m_InteractiveItem.IsOver;
        }
    }
}
