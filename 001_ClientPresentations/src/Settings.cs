using System;

namespace ClientPresentations
{
	// レンダリング バック バッファーのポインター。
	internal delegate IntPtr GetBackbuffer();

	/// <summary>
	/// Frame drawing callback; unlike GetBackbuffer, it takes and returns nothing.
	/// </summary>
	internal delegate void Render();
}
