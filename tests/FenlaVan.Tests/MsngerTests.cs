using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FenlaVan.Common.Manager;
using FenlaVan.Msnger;
using FenlaVan.Service.Msnger;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The messenger service (020) as its own process, started from the test output folder, where DbFixture wrote
	/// FenlaVan.DBConnConfig.Info and the MySql provider lies: it reads its ports from the seed (MessengerServerPortNo ...).
	/// </summary>
	public class MsngerServiceFixture : IDisposable
	{
		private readonly Process _Service;

		public MsngerServiceFixture(DbFixture db)
		{
			ServerPortNo = int.Parse(Big2DBIOManager.GetSetupOption("MessengerServerPortNo"));
			ProcessStartInfo psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
			{ WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true, UseShellExecute = false };
			psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "FenlaVan.Service.Msnger.dll"));
			_Service = Process.Start(psi);
			_Service.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
			_Service.BeginOutputReadLine();
			if (!ProgramFolder.Listens(_Service, ServerPortNo, 30))
			{
				Dispose();
				Assert.Fail("the messenger service does not listen on " + ServerPortNo + ": " + Output);
			}
		}

		public int ServerPortNo { get; private set; }
		public readonly StringBuilder Output = new StringBuilder();

		public void Dispose()
		{
			if (!_Service.HasExited) _Service.Kill(true);
			_Service.Dispose();
		}
	}

	[Collection("Db")]
	public class MsngerTests : IClassFixture<MsngerServiceFixture>
	{
		private const string Upper = "MsngerTests";
		private readonly MsngerServiceFixture _Service;

		public MsngerTests(MsngerServiceFixture service)
		{
			_Service = service;
		}

		// logs in on the SVR port; its own message coming back shows the service has registered it
		private Big2MsngerClient Login(string id)
		{
			Big2MsngerClient client = new Big2MsngerClient("SVR", Upper, id, "127.0.0.1", _Service.ServerPortNo);
			client.ConnectAndLogin();
			client.SendMessage("SVR", Upper, id, "");
			client.Recv();
			return client;
		}

		// a 250-byte frame header as the clients write it
		private static byte[] Header(string prefix, int bodyLength)
		{
			string s = prefix + "MSG" + DateTime.Now.ToString("yyyyMMddHHmmss") + "000007"
				+ "SVR" + Upper.PadRight(50) + "A".PadRight(50) + "SVR" + Upper.PadRight(50) + "B".PadRight(50)
				+ bodyLength.ToString("0000000") + new string(' ', 9);
			return Encoding.UTF8.GetBytes(s);
		}

		[Fact]
		public void Header_ParsesTheBig2Prefix_AndRefusesAnother()
		{
			Big2MsngerHeader header = new Big2MsngerHeader(Header("BIG2:", 12), 250);
			Assert.Equal(new object[] { "MSG", 7, "A", "B", 12, "" }, new object[] { header.MessageType, header.MessageNo, header.SourceId, header.TargetId, header.BodyLength, header.RsCode });

			Assert.ThrowsAny<Exception>(() => new Big2MsngerHeader(Header("NORRI", 12), 250));
		}

		[Fact]
		public void Service_RelaysMsgAndRsm_AndAnswersAnUnknownTarget()
		{
			Big2MsngerClient a = Login("A1");
			Big2MsngerClient b = Login("B1");

			a.SendMessage("SVR", Upper, "B1", "안녕 B");
			b.Recv();
			Assert.Equal(new[] { "MSG", "A1", "B1" }, new[] { b.MsngerHeader.MessageType, b.MsngerHeader.SourceId, b.MsngerHeader.TargetId });
			Assert.Equal("안녕 B", Encoding.UTF8.GetString(b.BodyBuff));

			b.SendMsgResponse(b.MsngerHeader, "");
			a.Recv();
			Assert.Equal(new[] { "RSM", "A1", "B1", "" }, new[] { a.MsngerHeader.MessageType, a.MsngerHeader.SourceId, a.MsngerHeader.TargetId, a.MsngerHeader.RsCode });

			a.SendMessage("SVR", Upper, "NeverLoggedIn", "x");
			a.Recv();
			Assert.Equal(new[] { "RSM", "NeverLoggedIn" }, new[] { a.MsngerHeader.MessageType, a.MsngerHeader.TargetId });
			Assert.NotEqual("", a.MsngerHeader.RsCode);

			// non-ASCII ids: each takes 50 bytes of the 250-byte header, in the client's frames and in the service's answer
			Big2MsngerClient k = Login("가나다");
			Assert.Equal(new[] { "MSG", "가나다", "가나다" }, new[] { k.MsngerHeader.MessageType, k.MsngerHeader.SourceId, k.MsngerHeader.TargetId });
			k.SendMessage("SVR", Upper, "라마바", "x");
			k.Recv();
			Assert.Equal(new[] { "RSM", "가나다", "라마바", "NOTARGET" }, new[] { k.MsngerHeader.MessageType, k.MsngerHeader.SourceId, k.MsngerHeader.TargetId, k.MsngerHeader.RsCode });
		}

		[Fact]
		public void Service_ForwardsAZeroLengthBody_AsNoBody()
		{
			Big2MsngerClient a = Login("A2");
			Big2MsngerClient b = Login("B2");

			a.SendMessage("SVR", Upper, "B2", "first");
			a.SendMessage("SVR", Upper, "B2", "");
			a.SendMessage("SVR", Upper, "B2", "third");
			b.Recv();
			b.Recv();
			Assert.Equal(0, b.MsngerHeader.BodyLength);
			Assert.Null(b.BodyBuff);
			b.Recv();
			Assert.Equal("third", Encoding.UTF8.GetString(b.BodyBuff));
		}

		[Fact]
		public void Service_RelaysLargeMessagesInARow_WholeAndInOrder()
		{
			Big2MsngerClient a = Login("A4");
			Big2MsngerClient b = Login("B4");
			Func<int, string> body = i => i.ToString("00") + new string((char)('a' + i % 26), 100 * 1024 - 2);

			Thread ta = new Thread(() => { try { for (int i = 0; i < 60; i++) a.SendMessage("SVR", Upper, "B4", body(i)); } catch (Exception) { } });
			ta.Start();
			for (int i = 0; i < 60; i++)
			{
				b.Recv();
				Assert.Equal(body(i), Encoding.UTF8.GetString(b.BodyBuff));
			}
			Assert.True(ta.Join(10000));
		}

		[Fact]
		public void Listener_AcceptingAsynchronously_ServesEachClient()
		{
			Big2MsngerServiceListener listener = new Big2MsngerServiceListener(new Big2Msnger(null), new IPEndPoint(IPAddress.Loopback, 0), EnumEndPointType.SVR);
			listener.Listen();
			listener.AsyncAcceptStart(listener);
			Task<string> relayed = Task.Run(() =>
			{
				Big2MsngerClient a = new Big2MsngerClient("SVR", Upper, "A5", "127.0.0.1", listener.ListenPortNo);
				Big2MsngerClient b = new Big2MsngerClient("SVR", Upper, "B5", "127.0.0.1", listener.ListenPortNo);
				a.ConnectAndLogin();
				b.ConnectAndLogin();
				b.SendMessage("SVR", Upper, "B5", "");
				b.Recv();
				a.SendMessage("SVR", Upper, "B5", "x");
				b.Recv();
				return Encoding.UTF8.GetString(b.BodyBuff);
			});
			Assert.True(relayed.Wait(10000));
			Assert.Equal("x", relayed.Result);
			listener.Stop();
		}

		[Fact]
		public void GetTargetSocket_CarriesARequestWithBodyAndFile_AndItsResponse()
		{
			Big2MsngerClient a = Login("A3");
			Big2MsngerClient b = Login("B3");
			string file = Path.GetTempFileName();
			byte[] fileBytes = new byte[12345];
			new Random(3).NextBytes(fileBytes);
			File.WriteAllBytes(file, fileBytes);
			string gotBody = null, gotFile = null;
			byte[] gotFileBytes = null;
			Exception bError = null;

			// B: the MSG brings "host port" of A's listener; B answers it, connects there and serves one request
			Thread tb = new Thread(() =>
			{
				try
				{
					b.Recv();
					string[] hostPort = Encoding.UTF8.GetString(b.BodyBuff).Split(' ');
					b.SendMsgResponse(b.MsngerHeader, "");
					Big2MsngerClient direct = new Big2MsngerClient("SVR", Upper, "B3", hostPort[0], int.Parse(hostPort[1]));
					direct.ConnectAndLogin();
					direct.RecvE2EMsg();
					gotBody = direct.MsngerE2EMsgHeader.MsgCommand + "|" + direct.MsngerE2EMsgHeader.MsgType + "|" + direct.EpEncoding.GetString(direct.BodyBuff);
					gotFile = direct.TempFileName;
					gotFileBytes = File.ReadAllBytes(gotFile);
					direct.SendE2EMsgResponse("Echo", "S", "000000", "응답 본문");
				}
				catch (Exception ex) { bError = ex; }
			});
			tb.Start();
			try
			{
				Big2MsngerListener listener = new Big2MsngerListener(new IPEndPoint(IPAddress.Any, 0));
				listener.Listen();
				Big2MsngerEndPoint ep = Big2MsngerUtility.GetTargetSocket(a, listener, EnumEndPointType.SVR, Upper, "B3", Upper, "B3");
				ep.SendE2EMsgRequest("Echo", "S", "요청 본문", file);
				ep.RecvE2EMsg();
				Assert.True(tb.Join(10000));
				Assert.Null(bError);
				Assert.Equal("Echo|REQ|요청 본문", gotBody);
				Assert.Equal(fileBytes, gotFileBytes);
				Assert.Equal(new[] { "RES", "000000", "응답 본문" }, new[] { ep.MsngerE2EMsgHeader.MsgType, ep.MsngerE2EMsgHeader.MsgRsCode, ep.EpEncoding.GetString(ep.BodyBuff) });
				ep.Close();
			}
			finally
			{
				File.Delete(file);
				if (gotFile != null) File.Delete(gotFile);
			}
		}
	}
}
