/*
 * Exposes sign-in state, the signed-in email and the open project file.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src
{
    public interface ILocalApp
    {
        bool IsSignedIn { get; }
        string UpsEmail { get; }
        MPPFile CurrentMppFile { get; }
    }
}
