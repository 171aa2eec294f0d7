/*
 * Abstracts an awaitable delay of a given TimeSpan behind an interface.
 */
using System;
using System.Threading.Tasks;

namespace ProductUpdater.Model
{
    public interface ISleeper
    {
        Task Sleep(TimeSpan timeSpan);
    }
}
