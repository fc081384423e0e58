namespace DataInterpreter
{
}
