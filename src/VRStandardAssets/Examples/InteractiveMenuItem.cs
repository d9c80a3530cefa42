/*
 * Listens to a VRInteractiveItem's gaze events. Handlers subscribed while the item is enabled set
 * a hovering flag or swap the renderer's material. Update grows the selection bar for every frame
 * the flag stays set.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using UnityEngine.UI;

namespace VRStandardAssets.Examples
{
    // This script reacts to gaze events on a menu item:
    // it tracks hovering, fills a selection bar and
    // switches the item's material on click and double click.
    public class InteractiveMenuItem : MonoBehaviour
    {
        // Serialized Fields
        [SerializeField] private Material m_NormalMaterial;                           
        [SerializeField] private Material m_OverMaterial;                             
        [SerializeField] private Material m_ClickedMaterial;                          
        [SerializeField] private Material m_DoubleClickedMaterial;                    
        [SerializeField] private VRInteractiveItem
                                                    m_InteractiveItem;                
        [SerializeField] private Renderer
                                                    m_Renderer;                       
        [SerializeField] private Transform
                                                    m_CameraParent;


        [SerializeField] private UnityEngine.UI.Image
                                                    m_SelectionBar;

        float timer;
        /// <summary>
        /// Set by HandleOver and cleared by HandleOut; ManageBar reads it every frame.
        /// </summary>
        bool hovering;

        Vector3 prevPos;


        // Private Methods

        void Start()
        {
        }

        void Awake()
        {
            
        }


        void Update()
        {
            ManageBar();
        }

        /// <summary>
        /// Adding the handlers in OnEnable and removing the same ones in OnDisable keeps a disabled
        /// item from reacting and avoids double subscription when it is enabled again.
        /// </summary>
        private void OnEnable()
        {
            // Subscribe to the events.
            m_InteractiveItem.OnOver += HandleOver;
            m_InteractiveItem.OnOut += HandleOut;
            m_InteractiveItem.OnClick += HandleClick;
            m_InteractiveItem.OnDoubleClick += HandleDoubleClick;
        }


        private void OnDisable()
        {
            // Unsubscribe from the events.
            m_InteractiveItem.OnOver -= HandleOver;
            m_InteractiveItem.OnOut -= HandleOut;
            m_InteractiveItem.OnClick -= HandleClick;
            m_InteractiveItem.OnDoubleClick -= HandleDoubleClick;
        }


        void HandleOver()
        {
            hovering = true;
        }

        void ManageBar()
        {
            // The bar grows per frame, not per second, so its speed depends on frame rate; at 0.04
            // per frame it is full after 25 frames.
            if (hovering) { IncrementBar(); }
            if (BarFull())
            {
                
            }
        }

        void IncrementBar()
        {
            m_SelectionBar.fillAmount += 0.04f;
        }

        void ResetBar()
        {
            m_SelectionBar.fillAmount = 0;
        }

        bool BarFull()
        {
            // Image keeps fillAmount within 0 to 1, so the bar counts as full from the 25th
            // hovered frame on.
            return (m_SelectionBar.fillAmount >= 1.0f);
        }

        void HandleOut()
        {
            // Only hovering is cleared, so the bar keeps its fill after the gaze leaves.
            hovering = false;
            Debug.Log("Show out state");
        }

        void HandleClick()
        {
            Debug.Log("Show click state");
            // Each click replaces the material outright, and it stays after the gaze leaves.
            m_Renderer.material = m_ClickedMaterial;
        }

        void HandleDoubleClick()
        {
            Debug.Log("Show double click");
            m_Renderer.material = m_DoubleClickedMaterial;
        }
    }
}
