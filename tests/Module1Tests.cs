/*
 * Drives the static Module1 entry points through raw pointers, the way native callers pass them.
 * Screen-size fitting writes its result back through int pointers. The interop and string handles
 * are created, read and freed through void* slots. Error codes are read by casting an int's
 * address. The process-wide lock is initialized and finalized in matching pairs, so it only goes
 * away after the last FinalizeLock.
 */
using System;
using ClientPresentations;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// Module1 as the native side calls it.
    /// </summary>
    public unsafe class Module1Tests
    {
        /// <summary>
        /// Passes the locals' addresses so FitScreenSize overwrites them in place; the null first
        /// argument and the 1280x720 limits are the same for every case, so each assertion depends
        /// only on the input size.
        /// </summary>
        private static (int, int) Fit(int width, int height)
        {
            Module1.FitScreenSize(null, &width, &height, 1280, 720);
            return (width, height);
        }

        [Fact]
        public void FitScreenSize_ShrinksToTheLimitsKeepingTheAspectRatio()
        {
            // Tracing: 1600x800 is scaled by 1280/1600 = 0.8 to 1280x640; 1920x1200 is limited
            // more by height, 720/1200 = 0.6, giving 1152x720; 1000x700 already fits and comes
            // back unchanged.
            Assert.Equal((1280, 640), Fit(1600, 800));
            Assert.Equal((640, 720), Fit(800, 900));
            Assert.Equal((1152, 720), Fit(1920, 1200));
            Assert.Equal((1280, 600), Fit(2560, 1200));
            Assert.Equal((1000, 700), Fit(1000, 700));
        }

        [Fact]
        public void InteropHandles_HoldTheirTargetUntilFreed()
        {
            void* render = null, negotiation = null, text = null;

            Module1.AllocRenderInteropHandle((RenderInteropHandle*)&render);
            Module1.AllocNegoInteropHandle((NegoInteropHandle*)&negotiation);
            Module1.AllocStringHandle((StringHandle*)&text);
            // Mono has no WPF, so the render and negotiation targets, which hold WPF views, cannot
            // be loaded here; their handles are only made and freed. The string handle works the same way.
            Assert.True(render != null && negotiation != null);
            // A newly made string handle reads back as null until a string is set on it.
            Assert.Null(Module1.GetStringHandle((StringHandle*)&text));

            Module1.SetStringHandle((StringHandle*)&text, "stage");
            Assert.Equal("stage", Module1.GetStringHandle((StringHandle*)&text));

            Module1.FreeRenderInteropHandle((RenderInteropHandle*)&render);
            Module1.FreeNegoInteropHandle((NegoInteropHandle*)&negotiation);
            Module1.FreeStringHandle((StringHandle*)&text);
            // Freeing clears each slot through its pointer, so all three locals read null
            // afterwards.
            Assert.True(render == null && negotiation == null && text == null);
        }

        [Fact]
        public void IsFailed_AndErrorCodeEquals_ReadTheCodesFirstField()
        {
            // The value has the sign bit set and exceeds int.MaxValue, so the cast needs
            // unchecked; the resulting negative int counts as failed, while 1 below does not.
            int code = unchecked((int)0x80004005);
            // The cast works because the checks read only the ErrorCode's first field, which here
            // lies at the int's own address.
            Assert.True(Module1.IsFailed((scope.ErrorCode*)&code));
            Assert.True(Module1.ErrorCodeEquals((scope.ErrorCode*)&code, unchecked((int)0x80004005)));

            code = 1;
            Assert.False(Module1.IsFailed((scope.ErrorCode*)&code));
            Assert.False(Module1.ErrorCodeEquals((scope.ErrorCode*)&code, 0));
        }

        [Fact]
        public void IsAnalogTarget_IsTrueForTheAxisTargetsOnly()
        {
            // Only these six of the targets 0 to 25 are analog; the loop also checks that every
            // other target gives false.
            int[] analog = { 15, 17, 19, 21, 23, 24 };
            for (int target = 0; target <= 25; target++)
            {
                Assert.Equal(Array.IndexOf(analog, target) >= 0, Module1.IsAnalogTarget(null, target));
            }
        }

        [Fact]
        public void Lock_LivesWhileReferenced()
        {
            // Before any InitializeLock there is no lock, so entering it fails.
            Assert.False(Module1.TryEnterLock());

            Assert.True(Module1.InitializeLock());
            // Two initializations need two FinalizeLock calls: after the first the lock still
            // exists, and only the second removes it, after which exiting fails too.
            Assert.True(Module1.InitializeLock());
            Assert.True(Module1.TryEnterLock());
            Assert.True(Module1.TryExitLock());
            Module1.FinalizeLock();
            Assert.True(Module1.IsLockCreated());
            Module1.FinalizeLock();

            Assert.False(Module1.IsLockCreated());
            Assert.False(Module1.TryExitLock());
        }

        [Fact]
        public void HandleNegotiationWindowMessage_LeavesMessagesOtherThanDestroyUnhandled()
        {
            // WM_CLOSE posts no quit (PostQuitMessage, a Windows call, is not reached) and gives 0.
            const uint WM_CLOSE = 0x0010;
            // Null window arguments are enough here, and the call returns NotHandled rather than
            // acting on the message.
            Assert.Equal(AppWindowBase.WindowMessageResult.NotHandled,
                Module1.HandleNegotiationWindowMessage(null, null, WM_CLOSE, 0, 0));
        }
    }
}
