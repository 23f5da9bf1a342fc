#!/usr/bin/env python3
"""Writes the game's placeholder content into this folder: blank pictures of one colour each,
silent voice clips (.ogg by sox, with their Song .xnb), the pause video's .xnb for the Video
stand-in, and the XACT files (audio.xgs, Wave Bank.xwb, Sound Bank.xsb) with silent PCM waves.
The two fonts come from Fonts.mgcb. Run it from this folder: python3 make_content.py"""
import os, struct, subprocess

def bits7(n):
    out = b''
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80]); n >>= 7
    return out + bytes([n])

def text(s):
    s = s.encode(); return bits7(len(s)) + s

def xnb(path, readers, body):
    data = bits7(len(readers)) + b''.join(text(r) + struct.pack('<i', 0) for r in readers) + bits7(0) + bits7(1) + body
    os.makedirs(os.path.dirname(path) or '.', exist_ok=True)
    with open(path + '.xnb', 'wb') as f:
        f.write(b'XNBd' + bytes([5, 0]) + struct.pack('<I', 10 + len(data)) + data)

def texture(name, w, h, rgb):
    # One DXT1 block of a single colour, repeated: both end colours the same, every index 0.
    r, g, b = rgb
    c = (r >> 3) << 11 | (g >> 2) << 5 | b >> 3
    pixels = struct.pack('<HHI', c, c, 0) * ((w // 4) * (h // 4))
    xnb(name, ['Microsoft.Xna.Framework.Content.Texture2DReader'], struct.pack('<iiiii', 4, w, h, 1, len(pixels)) + pixels)

def song(name, seconds):
    os.makedirs(os.path.dirname(name), exist_ok=True)
    subprocess.run(['sox', '-n', '-r', '22050', '-c', '1', name + '.ogg', 'trim', '0', str(seconds)], check=True)
    xnb(name, ['Microsoft.Xna.Framework.Content.SongReader', 'Microsoft.Xna.Framework.Content.Int32Reader'],
        text(os.path.basename(name) + '.ogg') + bits7(2) + struct.pack('<i', int(seconds * 1000)))

FULL, DARK, LIGHT = (1280, 720), (40, 40, 60), (230, 220, 200)
for name, size, rgb in [
        ('TEMPLATE/upsell', FULL, (60, 90, 140)), ('TEMPLATE/title', FULL, LIGHT),
        ('TEMPLATE/video_title', (400, 60), (90, 90, 90)), ('TEMPLATE/box', (4, 4), (255, 255, 255)),
        ('TEMPLATE/volume0', (48, 48), (120, 40, 40)), ('TEMPLATE/volume1', (48, 48), (40, 160, 40)),
        ('TEMPLATE/left_stick', (48, 48), (80, 80, 80)), ('TEMPLATE/control_a', (48, 48), (40, 160, 40)),
        ('TEMPLATE/control_b', (48, 48), (180, 40, 40)), ('TEMPLATE/back', (48, 48), (120, 120, 120)),
        ('TEMPLATE/menu_pointer', (32, 32), (200, 60, 60)),
        ('MIROVIA/mirovia_bar', (640, 60), (30, 30, 30)), ('MIROVIA/mirovia_coin', (128, 128), (220, 180, 40)),
        ('MIROVIA/mirovia_logo', (256, 64), (200, 200, 200)), ('MIROVIA/mirovia_back', FULL, DARK),
        ('MIROVIA/mirovia_controls', (400, 48), (80, 80, 80)), ('MIROVIA/mirovia_arrow', (16, 16), (255, 255, 255)),
        ('face/pupil', (12, 12), (0, 0, 0)),
        ('misc/ending', FULL, DARK), ('misc/text_back', (1100, 152), (20, 20, 20)), ('misc/buttons', (600, 60), (60, 60, 140)),
        ('misc/menu_back', FULL, DARK), ('misc/lock', (48, 48), (240, 200, 0)), ('misc/big_a', (64, 64), (40, 160, 40))]:
    texture(name, *size, rgb)
for h in range(61):
    texture('MIROVIA/cover (%d)' % h, *FULL, (80 + h * 2, 200 - h * 2, 120))
for h in range(5):
    texture('stage/stage%d' % (h + 1), *FULL, (70 + 30 * h, 110, 150 - 20 * h))
    texture('face/stage%deyes' % (h + 1), 200, 60, (250, 250, 250))
    texture('face/stage%deyescensored' % (h + 1), 200, 60, (0, 0, 0))
    texture('face/stage%dblink' % (h + 1), 200, 60, (210, 160, 130))
    texture('face/stage%dmouthopen' % (h + 1), 80, 40, (120, 20, 20))
    texture('menu/menu%d' % h, 400, 100, (90 + 30 * h, 90, 160))

for speaker, count in [('reporter', 9), ('warrior', 15), ('teacher', 14), ('actor', 11), ('president', 23)]:
    for h in range(count):
        song('voice/%s (%d)' % (speaker, h + 1), 1)

xnb('TEMPLATE/video', ['Stubs.VideoReader, Stubs'], struct.pack('<iiif', 640, 360, 30000, 30.0))

# XACT. Categories: 0 Default (sound effects), 1 Music, 2 Voice; each at 0 dB (0xb4), no instance limit.
cats = ['Default', 'Music', 'Voice']
names = b''.join(c.encode() + b'\0' for c in cats)
cat_data = struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, 0xB4, 0) * len(cats)
head = b'XGSF' + struct.pack('<HHHIIB', 0, 42, 0, 0, 0, 0) + struct.pack('<HHHHHHH', len(cats), 0, 0, 0, 0, 0, 0)
start = len(head) + 11 * 4
head += struct.pack('<11I', start, 0, 0, 0, 0, 0, start + len(cat_data), 0, 0, 0, 0)
open('audio.xgs', 'wb').write(head + cat_data + names)

# One wave: a second of silence, 16-bit mono PCM at 22050 Hz.
wave = bytes(22050 * 2)
fmt = 0 | 1 << 2 | 22050 << 5 | 2 << 23 | 1 << 31
bank = struct.pack('<ii64siiiii', 0, 1, b'Wave Bank', 24, 0, 4, 0, 0)
entry = struct.pack('<iIiiii', 22050 << 4, fmt, 0, len(wave), 0, 0)
segments = [(52, len(bank)), (52 + len(bank), len(entry)), (0, 0), (0, 0), (52 + len(bank) + len(entry), len(wave))]
open('Wave Bank.xwb', 'wb').write(b'WBND' + struct.pack('<ii', 46, 44) + b''.join(struct.pack('<ii', *s) for s in segments) + bank + entry + wave)

# Every cue is a simple cue. Music cues and the censor bleep loop until stopped (a complex sound
# whose one clip plays the wave with loop count 255); click, nav and dalsaza play once.
cues = [('title', 1, True), ('stage1', 1, True), ('stage2', 1, True), ('stage3', 1, True), ('stage4', 1, True),
        ('stage5', 1, True), ('censor', 0, True), ('click', 0, False), ('nav', 0, False), ('dalsaza', 0, False)]
cue_names = b''.join(c[0].encode() + b'\0' for c in cues)
head_size = 74
bank_names = head_size
names_at = bank_names + 64
simple_at = names_at + len(cue_names)
sounds_at = simple_at + 5 * len(cues)
simple, sounds = b'', b''
for name, category, loop in cues:
    at = sounds_at + len(sounds)
    simple += struct.pack('<BI', 0, at)
    if loop:
        clip = at + 10 + 9
        sounds += struct.pack('<BHBhBHB', 1, category, 0xB4, 0, 0, 0, 1) + struct.pack('<BIHH', 0xB4, clip, 0, 0)
        sounds += struct.pack('<BIHBBHBBHH', 1, 1, 0, 0, 0, 0, 0, 255, 0, 0)
    else:
        sounds += struct.pack('<BHBhBHHB', 0, category, 0xB4, 0, 0, 0, 0, 0)
head = b'SDBK' + struct.pack('<HHHIIB', 0, 43, 0, 0, 0, 0)
head += struct.pack('<HHHHBHHH', len(cues), 0, 0, len(cues), 1, len(cues), len(cue_names), 0)
head += struct.pack('<10I', simple_at, 0, names_at, 0, 0, 0, bank_names, 0, 0, sounds_at)
assert len(head) == head_size
open('Sound Bank.xsb', 'wb').write(head + struct.pack('64s', b'Wave Bank') + cue_names + simple + sounds)
