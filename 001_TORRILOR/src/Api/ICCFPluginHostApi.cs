/*
 * WCF contract for driving a plugin host: liveness, playback, variables, method calls, window
 * messages, mouse position and frame rendering. Kill and SetMousePosition are one-way and return
 * at once. Every other operation is request-reply, so the caller waits for the host even when the
 * return type is void.
 */
using System.ServiceModel;

namespace TORRILOR.Api
{
	[ServiceContract]
	public interface ICCFPluginHostApi
	{
		[OperationContract]
		bool IsAlive();

		[OperationContract( IsOneWay = true )]
		void Kill();

		[OperationContract]
		void Resize( int width, int height );

		[OperationContract]
		void Play( string moviePath );

		[OperationContract]
		void Stop();

		[OperationContract]
		void Pause();

		[OperationContract]
		string GetVariable( string variable );

		[OperationContract]
		void SetVariable( string variable, string value );

		[OperationContract]
		string CallMethod( string method, string[] args );

		[OperationContract]
		int SendWindowMessage( int msg, uint wParam, uint lParam );

		[OperationContract( IsOneWay = true )]
		void SetMousePosition( ushort x, ushort y );

		[OperationContract]
		bool RenderFrame();
	}
}
