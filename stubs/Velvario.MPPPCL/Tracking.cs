// Stand-in for the maker's project-file library: its error-reporting service, which here writes the
// exception to standard error.
using System;

namespace Velvario.MPPPCL.src.support.Tracking {
    public static class Tracking {
        public static void TrackError(Exception e) {
            Console.Error.WriteLine(e);
        }
    }
}
