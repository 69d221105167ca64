/*
 * Plain holder for one guide queue record: its id, queue text, follow-on ids, client and server
 * end steps, and a step list that starts empty rather than null.
 */
using System.Collections.Generic;

public class GuideQueueInfo
{
    public int id;
    public string queue;
    public int next;
    public int EndStepClient;
    public int EndStepServer;
    public List<int> steps = new List<int>();
    public int nextGuide = 0;
}
