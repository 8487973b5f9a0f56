// Stand-in for UnityEngine.Ping: really pings the address (ICMP echo, one second at most).
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Ping
    {
        readonly Task<PingReply> task;

        public Ping(string address)
        {
            ip = address;
            task = new System.Net.NetworkInformation.Ping().SendPingAsync(address, 1000);
            try
            {
                // Blocks up to 1.5 seconds, whereas Unity's Ping constructor returns at once.
                task.Wait(1500);
            }
            catch (System.AggregateException)
            {
            }
        }

        public string ip { get; }

        public bool isDone { get { return task.IsCompleted; } }

        public int time
        {
            get { return task.IsCompletedSuccessfully && task.Result.Status == IPStatus.Success ? (int)task.Result.RoundtripTime : -1; }
        }
    }
}
