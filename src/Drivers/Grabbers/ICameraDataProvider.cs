/*
 * Declares a camera source with start and stop of capture and its status, register reads and
 * writes through a payload, connection state, and events for received images and interrupts.
 */
using System;
using Ralveto.Drivers.Grabbers.Events;

namespace Ralveto.Drivers.Grabbers
{
	public interface ICameraDataProvider : IDisposable
	{
        event EventHandler<ImageReceivedEventArgs> ImageTransaction;
        event EventHandler<InterruptEventArgs> Interrupt;
        void StartCapture();
		void StopCapture();
		bool IsCapturing { get; }
		void WriteRegister(IRegisterPayload payload);
		int ReadRegister(IRegisterPayload payload);
		bool IsConnected { get; }
    }
}
