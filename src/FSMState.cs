/*
 * Named state whose ToString returns its name, so logging a state prints that name.
 */
namespace FSM
{
    public class FSMState
    {
        public string name;

        public FSMState(string _name)
        {
            name = _name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
