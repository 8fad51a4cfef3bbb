/*
 * Tests whether a TCP connection to a host and port can be opened, optionally within a timeout,
 * and can report the time the attempt took. The three shorter overloads forward to the
 * four-argument one, and -1 milliseconds means waiting without a limit.
 */
using UnityEngine;
using System;
using System.Net.Sockets;

public static class NetUtility{

	/// Ping the remote computer to see if it's alive
	public static bool Ping(string host, int port){
		return Ping(host, port, TimeSpan.FromMilliseconds(-1));
	}
	public static bool Ping(string host, int port, out TimeSpan elapsed){
		return Ping(host, port, TimeSpan.FromMilliseconds(-1), out elapsed);
	}
	public static bool Ping(string host, int port, TimeSpan timeout){
		TimeSpan dummy;
		return Ping(host, port, timeout, out dummy);
	}
	public static bool Ping(string host, int port, TimeSpan timeout, out TimeSpan elapsed)
	{
		DateTime before;
		
		using(TcpClient tcp = new TcpClient())
		{
			before = DateTime.Now;
			IAsyncResult result = tcp.BeginConnect (host, port, null, null);		
			var success = result.AsyncWaitHandle;
			var success_bool = true;
			UnityEngine.Debug.Log(timeout);
			try{
				
				// A timed-out wait closes the client and marks failure; any exception from
				// EndConnect, such as a refused connection, also gives false.
				if (!result.AsyncWaitHandle.WaitOne (timeout, false)) {
					tcp.Close ();
					success_bool = false;
				}

			    tcp.EndConnect(result);
				
			} catch {
				success_bool = false;
			  
			}finally{
			    success.Close();
			}
			DateTime after = DateTime.Now;
			// elapsed covers both the connect attempt and the wait, measured with local
			// DateTime.Now.
			elapsed = after.Subtract(before);
			return success_bool;
		}
	}

}
