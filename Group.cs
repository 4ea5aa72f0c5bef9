/*
 * Plain data holder: group name, description, member hostnames and a delete flag.
 */
using System.Collections;

public class Group
{
    public string GroupName;
    public string GroupDescription;
    public ArrayList MemberHostnames = new ArrayList();

    public bool delete = false;
}
