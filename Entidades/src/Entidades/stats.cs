/*
 * Holds two integer counters, each starting at 0 and changed only by its setter; neither is
 * validated, so negative values are kept as given.
 */
using System.Text;

namespace Entidades {
    public class stats {
        private int numsms;
        private int sends;

        public stats() {
        }

        public int getNumSMS() {
            return numsms;
        }

        public void setNumSMS(int numsms) {
            this.numsms = numsms;
        }

        public int getSends() {
            return sends;
        }

        public void setSends(int sends) {
            this.sends = sends;
        }
    }
}
