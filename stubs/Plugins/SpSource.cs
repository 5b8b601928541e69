// Stand-in for the sprite packer's SpSource (an atlas source entry); SpAtlas only lists them.
public class SpSource {
}
