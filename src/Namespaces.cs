// Named by using lines in the data classes; they hold nothing the game calls.
namespace Config { }
namespace Utils { }
