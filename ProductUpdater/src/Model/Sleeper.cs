/*
 * Runs a blocking Thread.Sleep on a pool thread; the returned task completes once the span has
 * passed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ProductUpdater.Model
{
    public class Sleeper : ISleeper
    {
        public Task Sleep(TimeSpan timeSpan)
        {
            return Task.Factory.StartNew(() => Thread.Sleep(timeSpan));
        }
    }
}
