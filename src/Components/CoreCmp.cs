using UnityEngine;

namespace EvreBex.Components
{
    /// <summary>
    /// Runs the SDK every frame: input and update first, drawing after the frame's updates.
    /// </summary>
    public class CoreCmp : MonoBehaviour
    {
        void Update()
        {
            API.Core.UpdateInput();
        }

        void LateUpdate()
        {
            // Draw throws on a terminated SDK, so it runs only while the SDK is initialized.
            if (API.Core.SDKDraw && API.Core.Initialized())
                API.Core.Draw();
        }
    }
}
